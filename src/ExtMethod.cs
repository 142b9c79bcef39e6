using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AcuVis2
{
    public static class ExtMethod
    {
        /// <summary>
        /// Returns the root control and all of its child controls at every depth.
        /// </summary>
        /// <returns>An enumerable that can be used to iterate through the controls.</returns>
        public static IEnumerable<Control> GetAllChildren(this Control root)
        {
            // Depth-first and lazy, with the root first. Children come out in reverse order. A
            // control's Controls collection is read before the control is yielded.
            var stack = new Stack<Control>();
            stack.Push(root);

            while (stack.Any())
            {
                Control next = stack.Pop();
                foreach (Control child in next.Controls)
                    stack.Push(child);

                yield return next;
            }
        }
    }
}
