using System.Collections.Generic;

namespace DRAVABEX.TsenitNET
{
	/// <summary>
	/// Carries a change that one part raises to every open view of the container.
	/// </summary>
	public class Notifier
	{
		private static readonly Notifier _instance = new Notifier();
		private readonly List<TsenitViewControl> _views = new List<TsenitViewControl>();

		public static Notifier GetInstance()
		{
			return _instance;
		}

		internal void Register(TsenitViewControl view)
		{
			if (!_views.Contains(view))
			{
				_views.Add(view);
			}
		}

		internal void Unregister(TsenitViewControl view)
		{
			_views.Remove(view);
		}

		/// <summary>Hands the change to the ChangeNotification of every registered view.</summary>
		public void RaiseChange(object sender, ChangeEventArgs e)
		{
			foreach (TsenitViewControl view in _views.ToArray())
			{
				view.ChangeNotification(e);
			}
		}
	}
}
