using System;

namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
	/// <summary>
	/// give this baseclass to wrap for the proper handling of proper creating and disposing an
	/// com object. All references are counted. Attention: the reference counting is not thread safe.
	/// </summary>
	/// <typeparam name="TSingleInstance">Give the Com object you need.</typeparam>
	public class SingleComInstance<TSingleInstance>: IDisposable
	{
		/// <summary>
		/// Static fields are per closed generic type, so each TSingleInstance has its own object
		/// and its own counter.
		/// </summary>
		protected static TSingleInstance _SingleInstanceClass;
		private static int _ReferenceCounter;
		private bool _Disposed;

        static SingleComInstance()
        {
			_ReferenceCounter = 0;
        }

        public TSingleInstance Instance
        {
            get
            {
				return _SingleInstanceClass;
            }
        }
		public SingleComInstance()
		{
			// The first wrapper creates the object and each wrapper adds one reference. Dispose
			// releases the object when the count drops to zero; a second Dispose of the same
			// wrapper does nothing.
			if(_ReferenceCounter==0)
			{
				BuildUpStaticInstanceClass();
			}
			_ReferenceCounter++;
		}

		public void Dispose()
		{
			if(_Disposed)
			{
				return;
			}
			_Disposed = true;
			_ReferenceCounter--;
			if(_ReferenceCounter<=0)
			{
				TearDownStaticInstanceClass();
			}
		}

		protected virtual void BuildUpStaticInstanceClass()
		{
			// TSingleInstance needs a public parameterless constructor.
			_SingleInstanceClass = (TSingleInstance) Activator.CreateInstance (typeof (TSingleInstance));
        }

		protected virtual void TearDownStaticInstanceClass()
		{
			ComHelper.Release(_SingleInstanceClass, true);
		}
	}
}
