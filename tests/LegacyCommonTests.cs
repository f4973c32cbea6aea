using System;
using System.Collections.Generic;
using Daltetec.Rewe.Client.Legacy.Common;
using Xunit;
using IntegrationObject = DRAVABEX.Applications.Global.Integration.IntegrationProxy;

// 004: the legacy client's common library.
public class LegacyCommonTests
{
    [Fact]
    public void IntegrationProxy_SendCreateObjectNotifyMessage_ReachesTheIntegrationObject()
    {
        var received = new List<object[]>();
        Action<object, int, int, object> handler = (sender, msg, lParam, vParam) => received.Add(new[] { sender, msg, lParam, vParam });
        IntegrationObject.MessageReceived += handler;
        try
        {
            var proxy = IntegrationProxy.Create();
            proxy.SendCreateObjectNotifyMessage(4711);
            Assert.Equal(new object[] { proxy, 70, 4711, false }, Assert.Single(received));
            proxy.Dispose();
        }
        finally
        {
            IntegrationObject.MessageReceived -= handler;
        }
    }

    [Fact]
    public void IntegrationProxy_AnErrorOfTheIntegrationObjectIsHandledNotThrown()
    {
        Action<object, int, int, object> handler = (sender, msg, lParam, vParam) => throw new InvalidOperationException("container gone");
        IntegrationObject.MessageReceived += handler;
        try
        {
            IntegrationProxy.Create().SendCreateObjectNotifyMessage(1);
        }
        finally
        {
            IntegrationObject.MessageReceived -= handler;
        }
    }
}
