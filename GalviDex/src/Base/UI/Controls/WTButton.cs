using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTButton : Button
    {
        /// <summary>
        /// The font the button falls back to when its own font is reset.
        /// </summary>
        public Font BaseFont { get; set; }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value ?? BaseFont; }
        }
    }
}
