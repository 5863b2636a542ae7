using System;
using System.Resources;
using System.Runtime.InteropServices;
using Quest.MMC;
using Quest.MMC.Utils;

using Quest.SharePoint.SnapinsShared;
using System.Drawing;

namespace Quest.SharePoint.ReportingSnapIn
{
    /// <summary>
    /// The class GUID and the AboutRegistration GUID are how the console finds this About object,
    /// so changing either one breaks the registration.
    /// </summary>
    [Guid("252EE68B-2CAF-4d88-9C11-E34FC5867A37")]
    [AboutRegistration("C77A46B8-57C7-425c-848C-00F75D01AD7A")]
    public class About : SnapinAbout
    {
        public About() : base()
        {

        }
        /// <summary>
        /// This  String get property display about the Description 
        /// </summary>
        public override string Description
        {
            // An empty string gives the console no description text to display.
            get { return ""; }
        }
        /// <summary>
        /// This  String get property display about the Company 
        /// </summary>
        public override string Company
        {
            get { return "Quest Software"; }
        }

        /// <summary>
        /// This  String get property display about the Version 
        /// </summary>
        public override string Version
        {
            get { return "1.0.106.0"; }
        }

        /// <summary>
        /// This  Color get property display about the Mask 
        /// </summary>
        public override Color Mask
        {
            // Icon pixels matching this colour are drawn transparent, so black areas in the
            // add-in's icons will not show.
            get { return Color.Black; }
        }
    }
}
