using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace AcuVis2
{
    /// <summary>
    /// Snapshot of frm and every nested control, taken once at construction. Controls added later
    /// are not recoloured.
    /// </summary>
    public class ControlsLinedUp
    {

        /// <summary>
        /// Form f - a reference to the form that you are LOOKING at.
        /// </summary>
        Control frm;

        /// <summary>
        /// List of controls (and subcontrols)  in frm.
        /// </summary>
        List<Control> controls;

        /// <summary>
        /// GetAllChildren yields frm itself as well, which is why HighlightRowsInColour skips it.
        /// </summary>
        public ControlsLinedUp(Control f)
        {
            frm = f;
            controls = f.GetAllChildren().ToList();
        }

        /// <summary>
        /// The concept is that in Designer mode certainly, and even at runtime when there are 
        /// controls off to the right of the screen I wanted some way to LINE controls UP to see which belonged
        /// to which label.
        /// Controls whose top lies on the same pixel row of the form get the same foreground colour,
        /// and their text is replaced by their top position and name.
        /// </summary>
        public void HighlightRowsInColour()
        {
            //Any controls equal to this pixel height

            Color[] Colors = { Color.Red, Color.Blue, Color.Green, Color.Salmon, Color.Purple, Color.Brown };

            // counter advances on every pixel row, not only on rows with matches. Controls whose
            // tops are 6 rows apart therefore share a colour.
            int counter = 0;
            //For every row of pixels in the form
            for (int PixelHeight = 0; PixelHeight < frm.Height; PixelHeight++)
            {
                //Check all the controls that we have

                foreach (Control control in controls)
                {
                    if (control != frm)
                    {
                        try
                        {
                            //See if the PixelHeight matches the TOP of the control.

                            if (control.FindForm().PointToClient(control.Parent.PointToScreen(control.Location)).Y == PixelHeight)
                            {
                                //Switch the foreground colour of the control to one of our colors
                                control.ForeColor = Colors[counter];
                                //Now print the Pixel height next to the control
                                string str = PixelHeight + ":" + control.Name;
                                // Exact type checks, so subclasses of these types keep their text.
                                // Labels 5 pixels wide or narrower also keep their text.
                                if (control.GetType() == typeof(TextBox))
                                {

                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(Label) && control.Width > 5)
                                {
                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(Button))
                                {
                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(RoundedButton))
                                {
                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(BorderedGroupBox))
                                {
                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(RadioButton))
                                {
                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(NumericUpDown))
                                {
                                    control.Text = str.ToString();
                                }
                                if (control.GetType() == typeof(ComboBox))
                                {
                                    ((ComboBox)control).Items[0] = str.ToString();
                                    ((ComboBox)control).SelectedIndex = 0;
                                    ((ComboBox)control).AutoScrollOffset = new Point(0, 0);
                                }
                                
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                counter++;
                if (counter >= Colors.Length)
                    counter = 0;
            }
        }        
    }


}
