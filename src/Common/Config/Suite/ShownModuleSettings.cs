/*
 * Keeps the list of modules that are enabled and shown to the user, editable only at
 * SuperAdministrator level. The list is exposed as an observable collection, and assigning it
 * drops duplicate module ids.
 */
using System.Linq;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Newtonsoft.Json;

namespace Common.Config.Suite
{
    /// <summary>
    /// Module settings.
    /// </summary>
    [AccessLevel(AccessLevel.Administrator)]
    [SettingFlags(SettingFlags.PrintServices)]
    public  class ShownModuleSettings : RootSettings
    {
        #region Variables
        private IObservableCollection<ModuleId> m_moduleIds = new ObservableCollection<ModuleId>();
        #endregion

        #region Properties

        /// <summary>
        /// Selects which modules are enabled and visible to the user.
        /// </summary>
        [JsonProperty]
        [AccessLevel(AccessLevel.SuperAdministrator)]
        public IObservableCollection<ModuleId> ModuleIds 
        { 
            get { return m_moduleIds;} 
            // The assigned sequence is copied into a new collection without duplicates, in
            // first-seen order, so [Aud, Rem, Aud] becomes [Aud, Rem]. It skips SetProperty and so
            // raises no notification.
            private set { m_moduleIds = new ObservableCollection<ModuleId>(value.Distinct()); } 
        }
        #endregion

    }
}
