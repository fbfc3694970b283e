using System;
using System.Collections.Generic;
using System.Linq;

using SELVILOR.SDK.Common;
using SELVILOR.SDK.Models;
using SELVILOR.SDK.Mgt;


namespace SELVILOR.Printer
{
    /// <summary>
    /// Caches the contact list fetched with the active credentials. FlushCache makes the next read
    /// fetch it again.
    /// </summary>
    public class ContactManager
    {
        private object syncRoot = new Object();

        private List<Contact> _contacts = null;
        public List<Contact> Contacts
        {
            get
            {
                // The lazy first load and the read are guarded by the lock, as FlushCache is.
                lock (syncRoot)
                {
                    if (_contacts == null)
                    {
                        _contacts = ContactInterface.GetContactList(AppState.AppAuth.User, AppState.AppAuth.Pass).Result;
                    }
                    return _contacts;
                }
            }
        }


        public List<Contact> GetContactsBy(ContactFilter filter)
        {
            switch (filter)
            {
                case (ContactFilter.All):
                    return Contacts;
                case (ContactFilter.Global):
                    return Contacts.Where(i => i.Type == ContactVisibility.Global).ToList();
                case (ContactFilter.Public):
                    return Contacts.Where(i => i.Type == ContactVisibility.Public).ToList();
                case (ContactFilter.Private):
                    return Contacts.Where(i => i.Type == ContactVisibility.Private).ToList();
                default:
                    return Contacts;
            }
        }


        public bool DeleteContact(Contact c)
        {
            // Permission is checked locally before any API call.
            if (!AppState.AppAuth.CurrentUser.IsEditable(c)) { return false; }
            var del = ContactInterface.DeleteContact(AppState.AppAuth.User, AppState.AppAuth.Pass, c);
            if (del.Result)
            {
                // The cache changes only after the service confirms. The catch covers a cache that
                // was flushed in the meantime.
                try { _contacts.Remove(c); }
                catch { /*PASS*/ }
            }
            return del.Result;
        }


        /// <summary>
        /// An id that is not cached needs create rights, and every save also needs edit rights. For
        /// an existing contact the cached object is not replaced.
        /// </summary>
        public bool SaveContact(Contact c)
        {
            bool isNew = false;

            //Check for existing contact (decide: create or edit)
            var cont = Contacts.FirstOrDefault(i => i.Id == c.Id);
            if (cont == null)
            {
                //We are trying to add a new so make sure user has permissions...
                if (!AppState.AppAuth.CurrentUser.CanCreateContact()) { return false; }
                isNew = true;
            }

            //Check permissions before changing anything else...
            if (!AppState.AppAuth.CurrentUser.IsEditable(c)) { return false; }

            //No issues with local checks... do API save...
            var save = ContactInterface.SaveContact(AppState.AppAuth.User, AppState.AppAuth.Pass, c);
            if (save.Result)
            {
                if (isNew)
                {
                    // A new contact gets its id from the service, so the list is fetched again.
                    FlushCache();
                }
            }

            return save.Result;
        }


        public void FlushCache()
        {
            lock (syncRoot) _contacts = null;
        }
    }
}
