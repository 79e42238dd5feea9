// Stand-in for the Siticone.Desktop.UI control library, which no package registry serves here.
// It holds only the members that src/ sets: SiticoneButton is a plain Button filled with FillColor,
// SiticoneTextBox a plain TextBox that shows its PlaceholderText, greyed, while it is empty.
// Rounded corners, animation, shadows and the per-state colours are kept but not drawn.
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    public class SiticoneState
    {
        public Control Parent { get; set; }
        public Color BorderColor { get; set; }
        public Color CustomBorderColor { get; set; }
        public Color FillColor { get; set; }
        public Color ForeColor { get; set; }
        public Color PlaceholderForeColor { get; set; }
    }

    public class SiticoneButton : Button
    {
        public bool Animated { get; set; }
        public int BorderRadius { get; set; }
        public Color PressedColor { get; set; }
        public SiticoneState CheckedState { get; } = new SiticoneState();
        public SiticoneState CustomImages { get; } = new SiticoneState();
        public SiticoneState DisabledState { get; } = new SiticoneState();
        public SiticoneState HoverState { get; } = new SiticoneState();
        public SiticoneState ShadowDecoration { get; } = new SiticoneState();

        public Color FillColor
        {
            get => BackColor;
            set => BackColor = value;
        }
    }

    public class SiticoneTextBox : TextBox
    {
        private readonly Label placeholder = new Label();

        public SiticoneState DisabledState { get; } = new SiticoneState();
        public SiticoneState FocusedState { get; } = new SiticoneState();
        public SiticoneState HoverState { get; } = new SiticoneState();
        public SiticoneState ShadowDecoration { get; } = new SiticoneState();

        public SiticoneTextBox()
        {
            placeholder.Dock = DockStyle.Fill;
            placeholder.ForeColor = Color.Gray;
            placeholder.BackColor = SystemColors.Window;
            placeholder.TextAlign = ContentAlignment.MiddleCenter;
            placeholder.Click += (sender, e) => Focus();
            Controls.Add(placeholder);
        }

        public string DefaultText
        {
            get => Text;
            set => Text = value;
        }

        public string PlaceholderText
        {
            get => placeholder.Text;
            set => placeholder.Text = value;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            ShowPlaceholder();
            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            ShowPlaceholder();
        }

        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);
            ShowPlaceholder();
        }

        private void ShowPlaceholder()
            => placeholder.Visible = TextLength == 0 && !Focused;
    }
}
