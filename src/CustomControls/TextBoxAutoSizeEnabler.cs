using System.ComponentModel;
using System.Windows.Forms;

namespace AcuVis2.CustomControls
{
    /// <summary>
    /// Lets the designer switch on AutoSize for a TextBox, which the TextBox hides from the designer.
    /// </summary>
    public class TextBoxAutoSizeEnabler : Component
    {
        public TextBoxAutoSizeEnabler(IContainer container)
        {
            container.Add(this);
        }

        public void SetAutoSize(TextBox textBox, bool autoSize)
        {
            textBox.AutoSize = autoSize;
        }
    }
}
