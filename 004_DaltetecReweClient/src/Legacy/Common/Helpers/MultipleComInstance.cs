using System;

namespace Daltetec.Rewe.Client.Legacy.Common.Helpers
{
    /// <summary>
    /// Wraps an own instance of a COM object per wrapper (unlike SingleComInstance); Dispose
    /// releases it.
    /// </summary>
    public class MultipleComInstance<TInstance> : IDisposable
    {
        public MultipleComInstance()
        {
            Instance = (TInstance)Activator.CreateInstance(typeof(TInstance));
        }

        public TInstance Instance { get; private set; }

        public void Dispose()
        {
            ComHelper.Release(Instance, true);
            Instance = default(TInstance);
        }
    }
}
