using System;
using System.ComponentModel;
using System.Windows;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Issue that VS resources in a merged dictionary don't show up in the designer when used on a user control
    /// that is not a full blown application.  This code provides the possiblity to merge dictionaries only for
    /// design time, so it will work at runtime view technologies and in VS designer view. This results an empty
    /// merged dictionary in the control at runtime.
    /// http://stackoverflow.com/questions/2151151/merged-resourcedictionary-doesnt-appear-at-design-time
    /// </summary>
    public class DesignTimeResourceDictionary : ResourceDictionary
    {
        /// <summary>
        /// The designer sets this metadata default to true; at run time it is false. It is read on
        /// every access rather than cached.
        /// </summary>
        private static bool IsInDesignMode
        {
            get
            {
                // Tuning to avoid caching mechanism problems within Unit tests
                PropertyMetadata propertyMetadata = DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject));
                return (bool)propertyMetadata.DefaultValue;
            }
        }
        /// <summary>
        /// Outside the designer the setter ignores values, so Source is never assigned and the
        /// dictionary stays empty at run time, while the getter returns null.
        /// </summary>
        public Uri DesignTimeSource
        {
            get
            {
                if (!IsInDesignMode)
                    return null;

                return Source;
            }
            set
            {
                if (!IsInDesignMode)
                    return;

                Source = value;
            }
        }
    }
}
