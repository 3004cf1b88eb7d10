/*
 * A CheckBox under the program's own type name, adding nothing.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTCheckBox : CheckBox
    {
    }
}
