/*
 * Reads an identifier out of an object known only at run time, and builds project-template
 * requests for two bridge types. The identifier is found by reading a list-valued member from the
 * object, taking its first element and reading a second member from it as a string. Both reads go
 * through dynamic call sites that are created on first use and then reused. A helper also tests
 * whether a name passes an optional pair of name filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Talnelia._360Sync.Platform
{
    public partial class BridgeListener
    {
        /// <summary>
        /// These four call sites are static and shared by every instance, so each is bound once and
        /// then cached for later calls.
        /// </summary>
        private static CallSite<Func<CallSite, object, object>>? itemsMemberSite;
        private static CallSite<Func<CallSite, object, List<object>>>? itemsConvertSite;
        private static CallSite<Func<CallSite, object, object>>? idMemberSite;
        private static CallSite<Func<CallSite, object, string>>? idConvertSite;

        /// <summary>
        /// Builds a binder that reads the named member the way a dynamic property access would,
        /// with BridgeListener as the access context.
        /// </summary>
        private static CallSiteBinder CreateMemberBinder(string memberName)
        {
            return Binder.GetMember(
                CSharpBinderFlags.None,
                memberName,
                typeof(BridgeListener),
                new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) });
        }

        private string ExtractIdFromItems(object obj)
        {
            if (itemsConvertSite == null)
            {
                itemsConvertSite = CallSite<Func<CallSite, object, List<object>>>.Create(
                    Binder.Convert(CSharpBinderFlags.None, typeof(List<object>), typeof(BridgeListener)));
            }
            if (itemsMemberSite == null)
            {
                itemsMemberSite = CallSite<Func<CallSite, object, object>>.Create(
                    CreateMemberBinder(App.StringTable2.Get(105670)));
            }

            // If the member's value can't be converted to List<object>, the binder throws at run
            // time.
            List<object> items = itemsConvertSite.Target(itemsConvertSite, itemsMemberSite.Target(itemsMemberSite, obj));
            // An empty list makes this index throw ArgumentOutOfRangeException.
            object firstItem = items[0];

            if (idConvertSite == null)
            {
                idConvertSite = CallSite<Func<CallSite, object, string>>.Create(
                    Binder.Convert(CSharpBinderFlags.None, typeof(string), typeof(BridgeListener)));
            }
            if (idMemberSite == null)
            {
                idMemberSite = CallSite<Func<CallSite, object, object>>.Create(
                    CreateMemberBinder(App.StringTable2.Get(105681)));
            }

            // Reads the second member from the first item and converts it to string.
            return idConvertSite.Target(idConvertSite, idMemberSite.Target(idMemberSite, firstItem));
        }

        public object GetACCProjectTemplates(GetAccProjectTemplatesInput input)
        {
            ForgeBridge bridge = new ForgeBridge();
            ForgeBridge.GetProjectTemplatesInput request = new ForgeBridge.GetProjectTemplatesInput();
            request.Settings = input.Settings;
            request.IsTeam = input.IsTeam;
            request.HubId = input.HubId;
            return bridge.GetProjectTemplates(request);
        }

        public object GetProcoreProjectTemplates(GetProcoreProjectTemplatesInput input)
        {
            ProcoreBridge bridge = new ProcoreBridge();
            ProcoreBridge.GetProjectTemplatesInput request = new ProcoreBridge.GetProjectTemplatesInput();
            request.Settings = input.Settings;
            // CompanyId arrives as a string; long.Parse throws on null, non-numeric or
            // out-of-range text.
            request.CompanyId = long.Parse(input.CompanyId);
            return bridge.GetProjectTemplates(request);
        }

        private static bool IsNameInSet(string name, HashSet<string> names, HashSet<string>? allowedNames = null)
        {
            // An empty set means no restriction, so every name passes, even when an allowed set
            // is given.
            if (names.Count == 0)
            {
                return true;
            }
            if (allowedNames != null)
            {
                // The name must be in both sets: with names {"A","B"} and allowed {"B"}, "A" fails
                // and "B" passes.
                return names.Contains(name) && allowedNames.Contains(name);
            }
            return names.Contains(name);
        }
    }
}
