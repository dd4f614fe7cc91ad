/*
 * Holds the list of tests to show as an observable collection. The field initializer runs before
 * any constructor body, so the collection is not null after construction even when a constructor
 * skips its assignment.
 */
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using System.Linq;

namespace Common.Config.TestSettings.Common
{
    public class ShownTestSettings : Settings
    {
        public ShownTestSettings(params TestId[] testsToShow)
        {
            // A null or empty array leaves the initializer's empty collection in place. Otherwise
            // the items are copied into a new collection, duplicates included.
            if (testsToShow != null && testsToShow.Length != 0)
            {
                m_testsToShow = new ObservableCollection<TestId>();
                m_testsToShow.AddRange(testsToShow);
            }
        }

        public ShownTestSettings(ObservableCollection<TestId> testsToShow)
        {
            if (testsToShow != null)
            {
                m_testsToShow = new ObservableCollection<TestId>();
                m_testsToShow.AddRange(testsToShow);
            }
        }

        public ShownTestSettings()
        {

        }

        public ObservableCollection<TestId> TestsToShow
        {
            get => m_testsToShow;
            // Unlike the constructors, the setter removes duplicates through Distinct and raises
            // no change notification. A null value makes Distinct throw ArgumentNullException.
            set => m_testsToShow = new ObservableCollection<TestId>(value.Distinct());
        }

        private ObservableCollection<TestId> m_testsToShow = new ObservableCollection<TestId>();
    }
}
