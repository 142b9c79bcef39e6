// Stand-in for Infralution.Localization's CultureManager, an outside library that no package registry serves.
// Only the members the program calls: setting UICulture applies the managed form's localized resources for that
// culture again (its ComponentResourceManager, every control by name, and "$this").
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Infralution.Localization
{
    public class CultureManager : Component
    {
        CultureInfo uiCulture;

        public CultureManager(IContainer container)
        {
            container.Add(this);
        }

        public Control ManagedControl { get; set; }

        public CultureInfo UICulture
        {
            get { return uiCulture; }
            set
            {
                uiCulture = value;
                if (ManagedControl == null)
                    return;
                ComponentResourceManager resources = new ComponentResourceManager(ManagedControl.GetType());
                ManagedControl.SuspendLayout();
                ApplyResources(resources, ManagedControl.Controls, value);
                resources.ApplyResources(ManagedControl, "$this", value);
                ManagedControl.ResumeLayout(true);
            }
        }

        static void ApplyResources(ComponentResourceManager resources, Control.ControlCollection controls, CultureInfo culture)
        {
            foreach (Control control in controls)
            {
                resources.ApplyResources(control, control.Name, culture);
                ApplyResources(resources, control.Controls, culture);
            }
        }
    }
}
