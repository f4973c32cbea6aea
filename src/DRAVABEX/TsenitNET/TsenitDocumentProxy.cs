using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace DRAVABEX.TsenitNET
{
	/// <summary>
	/// Base of a document application's proxy. The container creates the proxy, sets ConnectionString,
	/// runs InitApp, shows PrimaryControl with its menu and calls Quit on close.
	/// </summary>
	public abstract class TsenitDocumentProxy
	{
		/// <summary>Connection string of the product database, as the container gives it.</summary>
		public string ConnectionString { get; set; }

		/// <summary>The container's change notifier.</summary>
		public Notifier Notifier
		{
			get { return Notifier.GetInstance(); }
		}

		/// <summary>The message InitApp was started with.</summary>
		public InitTsenitMessage InitMessage { get; private set; }

		public BusinessObject BusinessObject { get; private set; }

		public virtual string TreePath { get { return string.Empty; } }
		public virtual TsenitView PrimaryView { get { return null; } }
		public virtual Type ApplicationDescription { get { return null; } }
		public virtual DocumentTemplateLocation DocumentTemplateLocation { get { return DocumentTemplateLocation.None; } }
		public virtual Preferences PreferenceFlag { get { return Preferences.None; } }

		/// <summary>ProgId (or full type name) of the primary control; null: the document has no window.</summary>
		public virtual string PrimaryControlProgId { get { return null; } }
		public virtual TsenitViewControl PrimaryControl { get; set; }

		/// <summary>
		/// Keeps the message, creates the business object and the primary control, hands the control
		/// the business object and lets it load its content.
		/// </summary>
		public virtual void InitApp(InitTsenitMessage message)
		{
			InitMessage = message;
			BusinessObject = CreateBusinessObject();
			if (PrimaryControl == null && PrimaryControlProgId != null)
			{
				PrimaryControl = CreateControl(PrimaryControlProgId);
			}
			CreateView(BusinessObject, this);
			TsenitViewControl control = PrimaryControl;
			if (control != null)
			{
				control.SetBusinessObject(BusinessObject, this);
				control.AfterCreate(this);
				if (!message.InitAppFailed)
				{
					control.RefreshContent();
				}
			}
		}

		public abstract BusinessObject CreateBusinessObject();

		public virtual void CreateView(BusinessObject bo, TsenitDocumentProxy proxy)
		{
		}

		/// <summary>Releases the primary control and the business object's connection.</summary>
		public virtual void Quit(ref TsenitMessage message)
		{
			if (PrimaryControl != null)
			{
				Notifier.Unregister(PrimaryControl);
				PrimaryControl.Dispose();
			}
			if (BusinessObject != null)
			{
				BusinessObject.CloseConnection();
			}
		}

		/// <summary>The container creates the control by its ProgId; here: the type of that ProgId or name in the proxy's assembly.</summary>
		private TsenitViewControl CreateControl(string progId)
		{
			Type[] types;
			try
			{
				types = GetType().Assembly.GetTypes();
			}
			catch (System.Reflection.ReflectionTypeLoadException ex)
			{
				// Mono cannot load the assembly's WPF types; the others are still searched.
				types = ex.Types.Where(t => t != null).ToArray();
			}
			Type type = GetType().Assembly.GetType(progId, false) ?? types.FirstOrDefault(t =>
				t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(a => a.Value == progId));
			if (type == null)
			{
				throw new TypeLoadException("Keine Klasse zur ProgId " + progId);
			}
			return (TsenitViewControl)Activator.CreateInstance(type);
		}
	}
}
