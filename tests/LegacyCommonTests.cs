/*
 * Tests for the legacy client's common library. The class builds on LegacyIniTests and uses its
 * WriteSrpIni to set ini contents. Together the tests cover forwarding of messages to the
 * integration object and swallowing its errors, sharing of a COM instance counted by reference,
 * reading update texts from ini sections, the access check done through the service locator, and
 * the helpers that convert legacy values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Daltetec.Framework.Client.Core.Infrastructure;
using Daltetec.Framework.Client.Core.Infrastructure.ClientModelCachesInterfaces;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BusinessEntities.Navigation;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Rewe.Client.Core.Infrastructure;
using Daltetec.Rewe.Client.Legacy.Common;
using Daltetec.Rewe.Client.Legacy.Common.Helpers;
using Daltetec.Rewe.Client.Legacy.Common.UiInterfaceMessages;
using Microsoft.Practices.ServiceLocation;
using Xunit;
using IntegrationObject = DRAVABEX.Applications.Global.Integration.IntegrationProxy;

// 004: the legacy client's common library.
public class LegacyCommonTests : LegacyIniTests
{
    [Fact]
    public void IntegrationProxy_SendCreateObjectNotifyMessage_ReachesTheIntegrationObject()
    {
        var received = new List<object[]>();
        Action<object, int, int, object> handler = (sender, msg, lParam, vParam) => received.Add(new[] { sender, msg, lParam, vParam });
        // The event is static, so the handler is removed in finally. Otherwise it would keep
        // collecting from, or throwing into, later tests.
        IntegrationObject.MessageReceived += handler;
        try
        {
            var proxy = IntegrationProxy.Create();
            proxy.SendCreateObjectNotifyMessage(4711);
            // The call must produce exactly one message: the proxy as sender, message 70, the
            // object id as lParam and false as the last value.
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
            // The handler throws. The test passes only if SendCreateObjectNotifyMessage keeps the
            // exception inside.
            IntegrationProxy.Create().SendCreateObjectNotifyMessage(1);
        }
        finally
        {
            IntegrationObject.MessageReceived -= handler;
        }
    }

    [Fact]
    public void SingleComInstance_SharesOneInstanceWhileReferenced_AndCreatesANewOneAfterTheLastRelease()
    {
        var first = new SingleComInstance<Interop.srvBRGlobal.BRGlobalClassClass>();
        var second = new SingleComInstance<Interop.srvBRGlobal.BRGlobalClassClass>();
        var instance = first.Instance;
        Assert.Same(instance, second.Instance);
        first.Dispose();
        // A second Dispose must not count again. If it did, the count would reach zero here and
        // the third holder would get a new instance.
        first.Dispose();
        var third = new SingleComInstance<Interop.srvBRGlobal.BRGlobalClassClass>();
        Assert.Same(instance, third.Instance);
        third.Dispose();
        second.Dispose();
        var fourth = new SingleComInstance<Interop.srvBRGlobal.BRGlobalClassClass>();
        // Only after every holder is released, third and then second, does a new holder get a
        // fresh instance.
        Assert.NotSame(instance, fourth.Instance);
        fourth.Dispose();
    }

    [Fact]
    public void UpdateInformation_GivesTheTextsOfTheReadyFlags_AndTheUpdatesOfAnIniSection()
    {
        WriteSrpIni("[Update]\r\nStammdatBereit=Stammdaten 2024\r\nUpdateBereit=Update 5.1\r\nDVDOnline=DVD 2024 online\r\n");
        Assert.Equal(("Stammdaten 2024", "Update 5.1", "", "DVD 2024 online"),
            (UpdateInformation.StammdatBereit, UpdateInformation.UpdateAvailable, UpdateInformation.DVDAvailable, UpdateInformation.DVDAvailableOnline));
        WriteSrpIni("[Update]\r\nDVDBereit=DVD 2024\r\nDVDOnline=DVD 2024 online\r\n");
        // When the DVD is marked ready, the online text is expected to be empty, even though the
        // online key is present.
        Assert.Equal(("", "", "DVD 2024", ""),
            (UpdateInformation.StammdatBereit, UpdateInformation.UpdateAvailable, UpdateInformation.DVDAvailable, UpdateInformation.DVDAvailableOnline));

        var ini = Path.GetTempFileName();
        File.WriteAllText(ini, "[Patches]\r\nHinweis=Updates folgen\r\n1=x\r\n[Updates]\r\n1=Patch [A]\r\n=ohne Schluessel\r\n\r\n2=Patch B=neu\r\n[Other]\r\n3=y\r\n");
        // The section name matches regardless of case. Only [Updates] entries are taken; an entry
        // with an empty key and a blank line are skipped. A value keeps everything after the first
        // '=', including brackets and further '=' signs.
        Assert.Equal(new[] { "Patch [A]", "Patch B=neu" }, UpdateInformation.GetUpdates(ini, "updates"));
        File.Delete(ini);
        Assert.Throws<FileNotFoundException>(() => UpdateInformation.GetUpdates(ini, "Updates"));
    }

    /// <summary>
    /// Only CurrentCompany is needed. The other members throw, so the test fails if the check ever
    /// uses them.
    /// </summary>
    class Navigation : INavigationCmc
    {
        public CompanyPoco CurrentCompany { get; set; }
        public IEnumerable<object> FindAllDocuments(Func<object, bool> predicate) => throw new NotSupportedException();
        public void PersistDocumentPoco(object parent, DocumentPoco documentPoco, PersistAction persistAction) => throw new NotSupportedException();
    }

    internal class AccessControlCmc : IAccessControlCmc
    {
        /// <summary>
        /// Records the arguments of every call, so the test can check both what was asked and how
        /// often.
        /// </summary>
        public List<object[]> Calls = new List<object[]>();
        public bool Allowed;
        public bool IsAccessAllowed(IAccessControlPrincipal principal, AccessControlPermissions requestedPermissions, string securableCategoryName, Guid securableId, string functionCategoryName, Guid functionId)
        {
            Calls.Add(new object[] { principal, requestedPermissions, securableCategoryName, securableId, functionCategoryName, functionId });
            return Allowed;
        }
    }

    [Fact]
    public void IsAccessAllowed_AsksTheShellsAccessControlForTheDocument_ButNotForTheUsersOwnCompanyOrTheClientOverview()
    {
        var sl = new ServiceLocatorContainer();
        var company = new CompanyPoco { PersonId = Guid.NewGuid(), CompanyType = CompanyType.Company };
        var template = new DocumentTemplatePoco { Id = Guid.NewGuid(), ApplicationId = new Guid(1000, 0, 0, new byte[8]), DocumentTemplateKey = 7 };
        var accessControl = new AccessControlCmc();
        sl.RegisterInstance(new DocumentPoco { DocumentTemplate = template });
        sl.RegisterInstance<INavigationCmc>(new Navigation { CurrentCompany = company });
        sl.RegisterInstance<IAccessControlCmc>(accessControl);

        Assert.False(sl.IsAccessAllowed(null, AccessControlPermissions.Execute));
        // One call asks for the company's person id under "Company" and the template id under
        // "Dokument". Allowed is false, and so is the result.
        Assert.Equal(new object[] { null, AccessControlPermissions.Execute, "Company", company.PersonId, "Dokument", template.Id }, Assert.Single(accessControl.Calls));

        template.DocumentTemplateKey = 100;
        // With template key 100 the result is true and no further call is made.
        Assert.True(sl.IsAccessAllowed(null, AccessControlPermissions.Execute));
        template.DocumentTemplateKey = 7;
        company.PersonId = Guid.Empty;
        // An empty company id is also allowed without a call. The next line confirms the call
        // count stays at one.
        Assert.True(sl.IsAccessAllowed(null, AccessControlPermissions.Execute));
        Assert.Single(accessControl.Calls);
    }

    [Fact]
    public void ExtensionHelpers_ConvertLegacyValues()
    {
        Assert.Equal(("<r>a</r>", "abc"), ("ab\u0001\uD83D\uDE00<r>a</r>  ".RemoveInvalidCharactersFromXml(), " abc ".RemoveInvalidCharactersFromXml()));
        // Legacy booleans are -1 for true and 0 for false. Reading back, any non-zero short counts
        // as true.
        Assert.Equal((-1, 0, true, true, false), (true.ToLegacyShort(), false.ToLegacyShort(), ((short)-1).ToLegacyBoolean(), ((short)1).ToLegacyBoolean(), ((short)0).ToLegacyBoolean()));

        Array values = new object[] { null, 2.5, (short)-1, 7, "x" };
        // A null entry reads as 0, false or "", and 2.5 reads as 2. GetIntPtrValue turns the int 7
        // into a handle.
        Assert.Equal((0, 2, true, false, "", "x", new IntPtr(7)),
            (values.GetIntValue(0), values.GetIntValue(1), values.GetBooleanValue(2), values.GetBooleanValue(0), values.GetStringValue(0), values.GetStringValue(4), values.GetIntPtrValue(3)));
        Assert.Throws<FormatException>(() => values.GetIntValue(4));

        // Shorts and ints become handles with the same value. A long and null both give -1.
        Assert.Equal((new IntPtr(-2), new IntPtr(5), new IntPtr(-1), new IntPtr(-1)), (CastHelper.CastHandle((short)-2), CastHelper.CastHandle(5), CastHelper.CastHandle(5L), CastHelper.CastHandle(null)));
        Assert.Equal((-1, 0), (CastHelper.CastBoolToInt(true), CastHelper.CastBoolToInt(false)));
        var objects = new object[] { 1 };
        Assert.Equal(new object[] { 1, 2 }, CastHelper.CastToObjectArray(new[] { 1, 2 }));
        Assert.Same(objects, CastHelper.CastToObjectArray(objects));
        // An int array is copied into a new object array, an object array comes back as the same
        // instance, and a non-array gives null.
        Assert.Null(CastHelper.CastToObjectArray("x"));

        // Output types map in declaration order, and the last two have no legacy mode.
        Assert.Equal(new[] { LegacyPrintMode.Pdf, LegacyPrintMode.Mail, LegacyPrintMode.Archive, LegacyPrintMode.AocDocs, LegacyPrintMode.ESignatur, LegacyPrintMode.Undefined, LegacyPrintMode.Undefined },
            Enum.GetValues(typeof(SendToOutputType)).Cast<SendToOutputType>().Select(Daltetec.Rewe.Client.Legacy.Common.Extensions.ToLegacyPrintMode).ToArray());
        // Two ToLegacyPrintMode extensions exist in different namespaces, hence the full names.
        // The out-of-range value 99 gives Undefined.
        Assert.Equal(new[] { LegacyPrintMode.Preview, LegacyPrintMode.PrintWithDialog, LegacyPrintMode.PrintWithoutDialog, LegacyPrintMode.Undefined },
            new[] { PrintMode.Preview, PrintMode.PrintWithDialog, PrintMode.PrintWithoutDialog, (PrintMode)99 }.Select(Daltetec.Rewe.Client.Core.Infrastructure.Extensions.ToLegacyPrintMode).ToArray());
    }
}
