// Stand-in for Infralution.Localization's CultureManager, an outside library that no package registry serves.
// Only the members the program calls: setting UICulture applies the managed form's localized resources for that
// culture again (its ComponentResourceManager, every control by name, and "$this"), in the present layout.
using System.ComponentModel;
using System.Drawing;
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
                ApplyResources(resources, ManagedControl, "$this", value);
                ManagedControl.ResumeLayout(true);
            }
        }

        static void ApplyResources(ComponentResourceManager resources, Control.ControlCollection controls, CultureInfo culture)
        {
            foreach (Control control in controls)
            {
                ApplyResources(resources, control, control.Name, culture);
                ApplyResources(resources, control.Controls, culture);
            }
        }

        // The language's resources, each control staying where the present layout has put it.
        static void ApplyResources(ComponentResourceManager resources, Control control, string name, CultureInfo culture)
        {
            Rectangle bounds = control.Bounds;
            resources.ApplyResources(control, name, culture);
            control.Bounds = bounds;
        }
    }
}
