/*
 * Connects managed event handlers to a COM object's outgoing interface through the
 * connection-point protocol. The constructor only stores a weak reference to the wrapped object.
 * The first add_ call runs Init, which asks that object's IConnectionPointContainer for the
 * connection point of one outgoing interface and creates the helper list. Each add_ call then
 * advises a new sink helper holding one delegate and keeps the cookie it gets back. Each remove_
 * call finds the first helper holding an equal delegate, unadvises its cookie and drops it. All
 * event kinds share one connection point and one list, so removing the last helper of any kind
 * releases the connection point and resets both fields to null, and the next add_ starts over.
 */
namespace Interop.srvBuSchiene
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    /// <summary>
    /// ComVisible(false) keeps this provider class from being exposed to COM clients; it is reached
    /// from managed code through its public constructor and add_ and remove_ methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal sealed class __FiBBuSchieneClass_EventProvider : IDisposable, __FiBBuSchieneClass_Event
    {
        /// <summary>
        /// Weak, so this provider does not keep the wrapped COM object alive on its own. Init reads
        /// Target and casts it, so Init relies on the object still being reachable when the first
        /// handler is added after construction or after a full release.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per advised handler, for all event kinds mixed together in
        /// registration order. It is null before the first add_ and again after the last remove_,
        /// and that null is what the early return at the top of every remove_ method tests.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means either not yet initialised or fully released. Every add_ method tests it to
        /// decide whether Init must run, and the remove_ methods release and null it when they drop
        /// the last helper in the list.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// The finalizer has an empty body and Dispose suppresses it. Neither one unadvises sinks
        /// or releases the connection point, so connections last until matching remove_ calls are
        /// made.
        /// </summary>
        ~__FiBBuSchieneClass_EventProvider()
        {
        }
        /// <summary>
        /// Called only from the add_ methods, inside their lock, when m_ConnectionPoint is null. It
        /// replaces m_aEventSinkHelpers with an empty list, which fits because remove_ methods
        /// clear both fields together, so no helpers are lost by the replacement.
        /// </summary>
        private void Init()
        {
            // FindConnectionPoint hands the connection point back through this out local, and it
            // reaches the field only after the call returns. If the call throws, m_ConnectionPoint
            // stays null and the next add_ of any event tries Init again.
            IConnectionPoint rrcp = null;
            // This is the IID of the outgoing interface whose connection point is requested.
            // Advise on that connection point expects sinks that implement this interface, so
            // every helper advised later must serve it.
            Guid IID_Event = new Guid("0C216318-60A9-4252-AEA2-88E80F4DCE6A");
            ((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref IID_Event, out rrcp);
            m_ConnectionPoint = rrcp;
            // A fresh list is created each time Init runs, so helpers from an earlier, fully
            // released connection never carry over into the new one.
            m_aEventSinkHelpers = new ArrayList();
        }
        //
        // Define wrapper event adding/removing methods that takes a strongly typed delegate, 
        // instead of taking a statically typed delegate.
        //

        public void add_Entladen(__FiBBuSchieneClass_EntladenEventHandler value)
        {
            // The steps shared by every add_ method are: initialise lazily, create a fresh sink
            // helper, Advise it to get a cookie, store the cookie and the delegate on the helper,
            // then append it. Adding the same delegate twice creates two helpers and two
            // connections, so it must also be removed twice.
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                // Each handler gets its own helper. The helper's other delegate fields stay null,
                // and the null test in the remove_ methods of the other event kinds is what makes
                // them skip it.
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                // Advise runs before the helper is stored anywhere. If it throws, the helper is
                // never added to the list, while a connection point that Init obtained on this
                // call stays in place for later adders.
                m_ConnectionPoint.Advise(sh, out cookie);
                // The cookie is the only key Unadvise accepts, so it is kept on the helper for the
                // matching remove_ call to hand back.
                sh.m_dwCookie = cookie;
                sh.m_EntladenDelegate = value;
                // Appending keeps registration order. The remove_ methods scan from index 0, so
                // among duplicate delegates the earliest registration is removed first.
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// The steps shared by every remove_ method are: scan the helpers in order, take the first
        /// whose delegate for this event equals value, drop it from the list and unadvise its
        /// cookie. If it was the only helper left of any kind, the method also releases the
        /// connection point. A value that matches nothing, including null, changes nothing.
        /// </summary>
        public void remove_Entladen(__FiBBuSchieneClass_EntladenEventHandler value)
        {

            lock (this)
            {
                // Null here means no handler was ever registered, or the last one was already
                // removed, so there is nothing to unadvise and nothing to scan.
                if (m_aEventSinkHelpers == null) return;

                // Count is read once before the loop. RemoveAt shortens the list, but break
                // follows it at once, so the stale count is never used to index the shortened
                // list.
                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    // Delegate equality compares target and method, so a new delegate built from
                    // the same instance method still matches the one passed to add_Entladen.
                    // Helpers for other events hold null in this field and fail the first test.
                    if (sh.m_EntladenDelegate != null && sh.m_EntladenDelegate.Equals(value))
                    {
                        // The helper leaves the list before Unadvise runs, so an exception from
                        // Unadvise leaves it out of the list even though its connection was not
                        // undone.
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        // count is the size before removal, so 1 means the list is now empty.
                        // Example: one Entladen and one Update handler give count 2 here, so
                        // removing Entladen keeps the shared connection point for Update.
                        if (count == 1)
                        {
                            // Releases this wrapper's reference to the connection point. Nulling
                            // both fields afterwards makes the next add_ of any event run Init
                            // again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        // Stops after the first match, so a delegate added twice needs two remove_
                        // calls to be fully disconnected.
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same steps as the Entladen adder but stores the delegate in
        /// m_UpdateDelegate. The helper joins the one shared list, so an Update handler keeps the
        /// connection alive for handlers of every other event as well.
        /// </summary>
        public void add_Update(__FiBBuSchieneClass_UpdateEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_UpdateDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Matches only helpers whose m_UpdateDelegate equals value. Example: with helpers
        /// [Entladen A, Update B], removing B finds it at index 1 with count 2, so it unadvises B
        /// and leaves A connected.
        /// </summary>
        public void remove_Update(__FiBBuSchieneClass_UpdateEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_UpdateDelegate != null && sh.m_UpdateDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// For the first handler of any kind, the null test runs Init before Advise. Otherwise the
        /// existing connection point is reused, so only the first adder after construction or a
        /// full release calls FindConnectionPoint.
        /// </summary>
        public void add_Eigenschaften(__FiBBuSchieneClass_EigenschaftenEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_EigenschaftenDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Removing an Eigenschaften handler that was never added walks the whole list without a
        /// match and returns, leaving every connection and the list unchanged.
        /// </summary>
        public void remove_Eigenschaften(__FiBBuSchieneClass_EigenschaftenEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_EigenschaftenDelegate != null && sh.m_EigenschaftenDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Each call costs one Advise round trip to the COM object and one list entry. Two WGUpdate
        /// handlers mean two helpers and two cookies, not one helper holding a combined delegate.
        /// </summary>
        public void add_WGUpdate(__FiBBuSchieneClass_WGUpdateEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_WGUpdateDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Delegate equality for a combined delegate compares whole invocation lists. Passing one
        /// part of a combination that was added as a whole therefore matches no helper and removes
        /// nothing.
        /// </summary>
        public void remove_WGUpdate(__FiBBuSchieneClass_WGUpdateEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_WGUpdateDelegate != null && sh.m_WGUpdateDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Locking on the provider instance means two adders cannot both see a null connection
        /// point and run Init twice. It also keeps the list from being appended to while a remover
        /// in this class scans it.
        /// </summary>
        public void add_SetFocusDok(__FiBBuSchieneClass_SetFocusDokEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_SetFocusDokDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Holds the same lock as the adders, with Unadvise and release inside it. No add_ can
        /// reuse the connection point while this method is releasing it.
        /// </summary>
        public void remove_SetFocusDok(__FiBBuSchieneClass_SetFocusDokEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_SetFocusDokDelegate != null && sh.m_SetFocusDokDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The cookie and delegate are set only after Advise returns. Any helper that
        /// remove_WGEntladen later finds therefore carries a cookie issued by the current
        /// connection point.
        /// </summary>
        public void add_WGEntladen(__FiBBuSchieneClass_WGEntladenEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_WGEntladenDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Example: adding WGEntladen X twice gives two helpers. The first remove_ takes index 0
        /// with count 2 and keeps the connection; the second finds the other helper at index 0 with
        /// count 1 and releases the connection point.
        /// </summary>
        public void remove_WGEntladen(__FiBBuSchieneClass_WGEntladenEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_WGEntladenDelegate != null && sh.m_WGEntladenDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The delegate type is specific to this event. The helper keeps it in
        /// m_evShowBelegDokumentIconDelegate, the same field the matching remover compares against.
        /// </summary>
        public void add_evShowBelegDokumentIcon(__FiBBuSchieneClass_evShowBelegDokumentIconEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evShowBelegDokumentIconDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Unadvise is called through m_ConnectionPoint, so on the last-helper path it has to run
        /// before ReleaseComObject and before the field is set to null.
        /// </summary>
        public void remove_evShowBelegDokumentIcon(__FiBBuSchieneClass_evShowBelegDokumentIconEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evShowBelegDokumentIconDelegate != null && sh.m_evShowBelegDokumentIconDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// After a full release, m_ConnectionPoint is null again. This adder then triggers a second
        /// Init and a new FindConnectionPoint on the same wrapped object, as long as the weak
        /// reference still reaches it.
        /// </summary>
        public void add_evDokumentVerweis(__FiBBuSchieneClass_evDokumentVerweisEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evDokumentVerweisDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Scans helpers of all events. With n helpers registered, the search makes up to n
        /// delegate comparisons and at most one Unadvise call.
        /// </summary>
        public void remove_evDokumentVerweis(__FiBBuSchieneClass_evDokumentVerweisEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evDokumentVerweisDelegate != null && sh.m_evDokumentVerweisDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Never merges with existing helpers. Even when an evLastAutoArchivNr handler is already
        /// connected, a new helper and a new cookie are created for this value.
        /// </summary>
        public void add_evLastAutoArchivNr(__FiBBuSchieneClass_evLastAutoArchivNrEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evLastAutoArchivNrDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Only the helper found here is unadvised. Other helpers holding the same delegate for
        /// this event, from repeated add_ calls, stay connected until further remove_ calls.
        /// </summary>
        public void remove_evLastAutoArchivNr(__FiBBuSchieneClass_evLastAutoArchivNrEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evLastAutoArchivNrDelegate != null && sh.m_evLastAutoArchivNrDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// A null value is accepted as it is: Advise still runs and the helper stores null. Because
        /// every remove_ test skips null fields, that helper is never matched by
        /// remove_evRefreshAll.
        /// </summary>
        public void add_evRefreshAll(__FiBBuSchieneClass_evRefreshAllEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evRefreshAllDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Index order matters only for duplicates. With helpers [RefreshAll A, RefreshAll A], the
        /// one at index 0, added first, is the one unadvised.
        /// </summary>
        public void remove_evRefreshAll(__FiBBuSchieneClass_evRefreshAllEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evRefreshAllDelegate != null && sh.m_evRefreshAllDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The whole body, including the COM Advise call, runs inside the lock. Other add_ and
        /// remove_ calls on this provider wait until the server answers.
        /// </summary>
        public void add_evUpdateNotes(__FiBBuSchieneClass_evUpdateNotesEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evUpdateNotesDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// The early null check lets remove_evUpdateNotes run before any add_. Without it, reading
        /// Count would throw on the null list.
        /// </summary>
        public void remove_evUpdateNotes(__FiBBuSchieneClass_evUpdateNotesEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evUpdateNotesDelegate != null && sh.m_evUpdateNotesDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Like every adder, it returns nothing. To undo the registration later, the caller needs
        /// the same delegate instance or one that compares equal to it.
        /// </summary>
        public void add_EinzelfeldpflegeStart(__FiBBuSchieneClass_EinzelfeldpflegeStartEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_EinzelfeldpflegeStartDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Matching uses delegate equality rather than helper identity, so callers never see or
        /// handle helpers or cookies themselves.
        /// </summary>
        public void remove_EinzelfeldpflegeStart(__FiBBuSchieneClass_EinzelfeldpflegeStartEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_EinzelfeldpflegeStartDelegate != null && sh.m_EinzelfeldpflegeStartDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Start and Ende handlers sit in separate helpers. Registering one does not register the
        /// other, and each add_ and remove_ pair works on its own delegate field.
        /// </summary>
        public void add_EinzelfeldpflegeEnde(__FiBBuSchieneClass_EinzelfeldpflegeEndeEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_EinzelfeldpflegeEndeDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// After the final helper goes, m_aEventSinkHelpers is null. A later
        /// remove_EinzelfeldpflegeEnde then returns at the first check instead of scanning.
        /// </summary>
        public void remove_EinzelfeldpflegeEnde(__FiBBuSchieneClass_EinzelfeldpflegeEndeEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_EinzelfeldpflegeEndeDelegate != null && sh.m_EinzelfeldpflegeEndeDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The cookie is written by Advise before the helper is stored. The value kept on the
        /// helper is the one the connection point issued for this sink.
        /// </summary>
        public void add_BankBuchungStorno(__FiBBuSchieneClass_BankBuchungStornoEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_BankBuchungStornoDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Worked case with three helpers [Update, BankBuchungStorno, Entladen]: count is 3 and the
        /// match is at index 1. RemoveAt shifts Entladen down to index 1, and break ends the scan
        /// before that shifted entry is looked at.
        /// </summary>
        public void remove_BankBuchungStorno(__FiBBuSchieneClass_BankBuchungStornoEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_BankBuchungStornoDelegate != null && sh.m_BankBuchungStornoDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Registration depends on Init finding the connection point. If FindConnectionPoint throws
        /// inside Init, the exception leaves this method before any helper exists.
        /// </summary>
        public void add_AufteilungBuchung(__FiBBuSchieneClass_AufteilungBuchungEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_AufteilungBuchungDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// The cast to the sink helper type relies on the list holding only helpers appended by
        /// this class's adders, which are the only places the private list is appended to.
        /// </summary>
        public void remove_AufteilungBuchung(__FiBBuSchieneClass_AufteilungBuchungEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_AufteilungBuchungDelegate != null && sh.m_AufteilungBuchungDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The helper is built empty and filled in after Advise. m_evChangeInputFieldDelegate is
        /// the only delegate field this adder sets on it.
        /// </summary>
        public void add_evChangeInputField(__FiBBuSchieneClass_evChangeInputFieldEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evChangeInputFieldDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Unadvise takes the cookie saved by add_evChangeInputField. The connection point
        /// identifies advised sinks by that cookie, not by the helper object.
        /// </summary>
        public void remove_evChangeInputField(__FiBBuSchieneClass_evChangeInputFieldEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evChangeInputFieldDelegate != null && sh.m_evChangeInputFieldDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// InputField and InfoField handlers live in different helper fields with different
        /// delegate types. A handler added here is only matched by remove_evChangeInfoField, never
        /// by remove_evChangeInputField.
        /// </summary>
        public void add_evChangeInfoField(__FiBBuSchieneClass_evChangeInfoFieldEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evChangeInfoFieldDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Returns without error when nothing matches, so the caller cannot tell from the result
        /// whether a handler was actually removed.
        /// </summary>
        public void remove_evChangeInfoField(__FiBBuSchieneClass_evChangeInfoFieldEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evChangeInfoFieldDelegate != null && sh.m_evChangeInfoFieldDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adds one entry to the shared list. With k handlers already registered for any events, k
        /// greater than zero, the list holds k+1 entries afterwards and the connection point is
        /// unchanged.
        /// </summary>
        public void add_evChangeProperty(__FiBBuSchieneClass_evChangePropertyEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evChangePropertyDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// ReleaseComObject runs only on the branch where count was 1. In every other case the
        /// connection point reference is kept for the remaining helpers.
        /// </summary>
        public void remove_evChangeProperty(__FiBBuSchieneClass_evChangePropertyEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evChangePropertyDelegate != null && sh.m_evChangePropertyDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Before-save and after-save handlers are separate registrations. Each Advise yields its
        /// own cookie even when both are added on the same provider.
        /// </summary>
        public void add_evBeforeSaveEntry(__FiBBuSchieneClass_evBeforeSaveEntryEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evBeforeSaveEntryDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// The lock is held from the null check through Unadvise and any release. Releasing the
        /// last connection cannot interleave with an adder that is reusing it.
        /// </summary>
        public void remove_evBeforeSaveEntry(__FiBBuSchieneClass_evBeforeSaveEntryEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evBeforeSaveEntryDelegate != null && sh.m_evBeforeSaveEntryDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Example of the first adder ever on this provider: m_ConnectionPoint is null, so Init
        /// runs, Advise returns a cookie and the list holds one helper. A second call skips Init
        /// and makes the list two entries long.
        /// </summary>
        public void add_evAfterSaveEntry(__FiBBuSchieneClass_evAfterSaveEntryEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evAfterSaveEntryDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Tests m_evAfterSaveEntryDelegate, so a helper registered for the before-save event is
        /// never unadvised by this method, even with an equal delegate.
        /// </summary>
        public void remove_evAfterSaveEntry(__FiBBuSchieneClass_evAfterSaveEntryEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evAfterSaveEntryDelegate != null && sh.m_evAfterSaveEntryDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Once Init has run, this method makes no further check on the wrapped object. It uses the
        /// stored connection point directly for Advise.
        /// </summary>
        public void add_evCostCentreEntry(__FiBBuSchieneClass_evCostCentreEntryEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evCostCentreEntryDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Finds the first helper in list order whose cost centre delegate equals value. Helpers
        /// before it are only read and stay in place.
        /// </summary>
        public void remove_evCostCentreEntry(__FiBBuSchieneClass_evCostCentreEntryEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evCostCentreEntryDelegate != null && sh.m_evCostCentreEntryDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The helper added here is only reachable through the list, which keeps it referenced for
        /// the lifetime of its registration.
        /// </summary>
        public void add_evDeleteEntry(__FiBBuSchieneClass_evDeleteEntryEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evDeleteEntryDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// The list is one removal shorter when the method ends. The connection point is gone only
        /// if that removal emptied the list.
        /// </summary>
        public void remove_evDeleteEntry(__FiBBuSchieneClass_evDeleteEntryEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evDeleteEntryDelegate != null && sh.m_evDeleteEntryDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same lazy Init test as all other adders, so any of them can be the one that
        /// opens the shared connection.
        /// </summary>
        public void add_evEditEntry(__FiBBuSchieneClass_evEditEntryEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evEditEntryDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Example: helpers [EditEntry A, DeleteEntry A] where A is the same delegate object.
        /// Removing the edit handler matches index 0 only, because the delete helper's edit field
        /// is null.
        /// </summary>
        public void remove_evEditEntry(__FiBBuSchieneClass_evEditEntryEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evEditEntryDelegate != null && sh.m_evEditEntryDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The handler is attached through a new Advise, not by combining it into an existing
        /// helper's delegate.
        /// </summary>
        public void add_evChangeKonto(__FiBBuSchieneClass_evChangeKontoEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evChangeKontoDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// If the list holds only this one evChangeKonto helper, removal releases the connection
        /// point. Handlers added for other events afterwards start with a fresh Init.
        /// </summary>
        public void remove_evChangeKonto(__FiBBuSchieneClass_evChangeKontoEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evChangeKontoDelegate != null && sh.m_evChangeKontoDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Advise and list append happen under one lock, so a concurrent remover in this class
        /// never sees a cookie without its list entry.
        /// </summary>
        public void add_evEntrySaved(__FiBBuSchieneClass_evEntrySavedEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evEntrySavedDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Uses m_evEntrySavedDelegate for matching; evEntryReady and evAfterSaveEntry helpers hold
        /// null here and are skipped.
        /// </summary>
        public void remove_evEntrySaved(__FiBBuSchieneClass_evEntrySavedEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evEntrySavedDelegate != null && sh.m_evEntrySavedDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Each registration is independent of the event's delegate type beyond which helper field
        /// it fills; the connection point is the same for all.
        /// </summary>
        public void add_evEntryReady(__FiBBuSchieneClass_evEntryReadyEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evEntryReadyDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Example: the list is [EntryReady R] and remove_evEntryReady(R) runs. count is 1, the
        /// match is at index 0, and after Unadvise both shared fields become null.
        /// </summary>
        public void remove_evEntryReady(__FiBBuSchieneClass_evEntryReadyEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evEntryReadyDelegate != null && sh.m_evEntryReadyDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Focus handlers are registered like all others. Pairing add_evGotFocus with
        /// add_evLostFocus creates two helpers and two cookies.
        /// </summary>
        public void add_evGotFocus(__FiBBuSchieneClass_evGotFocusEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evGotFocusDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Compares against m_evGotFocusDelegate only, so a lost-focus handler built from the same
        /// method is not touched.
        /// </summary>
        public void remove_evGotFocus(__FiBBuSchieneClass_evGotFocusEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evGotFocusDelegate != null && sh.m_evGotFocusDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Adding after a release re-enters Init here too, because the test depends only on
        /// m_ConnectionPoint being null.
        /// </summary>
        public void add_evLostFocus(__FiBBuSchieneClass_evLostFocusEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evLostFocusDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// The first matching helper is removed even if later helpers hold an equal delegate. The
        /// remaining equal ones stay advised.
        /// </summary>
        public void remove_evLostFocus(__FiBBuSchieneClass_evLostFocusEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evLostFocusDelegate != null && sh.m_evLostFocusDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Begin and end handlers for split entries are registered separately; adding one has no
        /// effect on the other's field.
        /// </summary>
        public void add_evSplitEntryBegin(__FiBBuSchieneClass_evSplitEntryBeginEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evSplitEntryBeginDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// A remove before any add_ returns at the null check. A remove after other handlers were
        /// added scans their helpers without matching them.
        /// </summary>
        public void remove_evSplitEntryBegin(__FiBBuSchieneClass_evSplitEntryBeginEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evSplitEntryBeginDelegate != null && sh.m_evSplitEntryBeginDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Every adder, this one included, leaves m_ConnectionPoint non-null on success, so later
        /// removers can call Unadvise on it.
        /// </summary>
        public void add_evSplitEntryEnd(__FiBBuSchieneClass_evSplitEntryEndEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evSplitEntryEndDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Example: the list is [SplitEntryBegin S, SplitEntryEnd E] and E is removed. count is 2
        /// and the match is at index 1, so the connection stays open for S.
        /// </summary>
        public void remove_evSplitEntryEnd(__FiBBuSchieneClass_evSplitEntryEndEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evSplitEntryEndDelegate != null && sh.m_evSplitEntryEndDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The last adder in the class, with the same steps as the others: Init if needed, Advise,
        /// store the cookie and delegate, append.
        /// </summary>
        public void add_evEinzelfeldMonateStart(__FiBBuSchieneClass_evEinzelfeldMonateStartEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null) Init();
                __FiBBuSchieneClass_SinkHelper sh = new __FiBBuSchieneClass_SinkHelper();
                Int32 cookie = 0;
                m_ConnectionPoint.Advise(sh, out cookie);
                sh.m_dwCookie = cookie;
                sh.m_evEinzelfeldMonateStartDelegate = value;
                m_aEventSinkHelpers.Add(sh);
            }
        }

        /// <summary>
        /// Matches on m_evEinzelfeldMonateStartDelegate, and on the last-helper path it releases
        /// the connection point shared by every event.
        /// </summary>
        public void remove_evEinzelfeldMonateStart(__FiBBuSchieneClass_evEinzelfeldMonateStartEventHandler value)
        {

            lock (this)
            {
                if (m_aEventSinkHelpers == null) return;

                Int32 count = m_aEventSinkHelpers.Count;
                for (Int32 index = 0; index < count; index++)
                {
                    __FiBBuSchieneClass_SinkHelper sh = (__FiBBuSchieneClass_SinkHelper)m_aEventSinkHelpers[index];
                    if (sh.m_evEinzelfeldMonateStartDelegate != null && sh.m_evEinzelfeldMonateStartDelegate.Equals(value))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sh.m_dwCookie);
                        if (count == 1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the runtime callable wrapper object. The cast throws InvalidCastException if it
        /// does not implement IConnectionPointContainer. Nothing is called on the COM side until
        /// the first add_.
        /// </summary>
        public __FiBBuSchieneClass_EventProvider(Object RCWThis)
        {
            // With trackResurrection false this is a short weak reference, so Target becomes null
            // as soon as the wrapped object is collected, before any finalization.
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)RCWThis, false);
        }

        /// <summary>
        /// Only suppresses the empty finalizer. It neither unadvises helpers nor releases
        /// m_ConnectionPoint, which happens only in the remove_ methods when the last helper goes.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    };
}
