// Stand-in for Infralution.Localization's CultureManager, an outside library that no package registry serves.
// Only the members the program calls: setting UICulture applies the managed form's localized resources for that
// culture again (its ComponentResourceManager, every control by name, and "$this"), in the present layout.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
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

        // The language's resources, its parent cultures' first, as ComponentResourceManager applies them, but for
        // the layout: a control's Location and Size (and the form's ClientSize) stay as the present layout has them.
        // Setting them, even to the same values, re-bases an anchored control on its parent's present size, and a
        // hidden control keeps the bounds of its last layout.
        static void ApplyResources(ComponentResourceManager resources, Control control, string name, CultureInfo culture)
        {
            var cultures = new Stack<CultureInfo>();
            for (CultureInfo c = culture; !c.Equals(CultureInfo.InvariantCulture); c = c.Parent)
                cultures.Push(c);
            cultures.Push(CultureInfo.InvariantCulture);
            foreach (CultureInfo c in cultures)
            {
                ResourceSet set = resources.GetResourceSet(c, true, false);
                if (set == null)
                    continue;
                foreach (DictionaryEntry entry in set)
                {
                    string key = (string)entry.Key;
                    if (!key.StartsWith(name + "."))
                        continue;
                    PropertyDescriptor property = TypeDescriptor.GetProperties(control)[key.Substring(name.Length + 1)];
                    if (property != null && !property.IsReadOnly && !Layout.Contains(property.Name))
                        property.SetValue(control, entry.Value);
                }
            }
        }

        static readonly string[] Layout = { "Location", "Size", "ClientSize" };
    }
}
