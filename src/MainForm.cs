using System.Drawing;
using System.Windows.Forms;
using RadiationOfPlasma.UserControls;

namespace RadiationOfPlasma
{
    /// <summary>
    /// Main window: the calculation and the graph on two tabs of one process, so that Graph sees
    /// the values that Calculation keeps in its static fields.
    /// </summary>
    public class MainForm : Form
    {
        private TabControl MainTabControl;
        private TabPage CalculationTabPage;
        private TabPage GraphTabPage;
        private Calculation CalculationControl;
        private Graph GraphControl;

        public MainForm() => InitializeComponent();

        /// <summary>
        /// Layout stays suspended while children are added. ResumeLayout(false) re-enables it
        /// without forcing an immediate pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainTabControl = new TabControl();
            this.CalculationTabPage = new TabPage();
            this.GraphTabPage = new TabPage();
            this.CalculationControl = new Calculation();
            this.GraphControl = new Graph();
            this.MainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // CalculationControl
            // 
            this.CalculationControl.Location = new Point(0, 0);
            this.CalculationControl.Name = "CalculationControl";
            // 
            // GraphControl
            // 
            this.GraphControl.Location = new Point(0, 0);
            this.GraphControl.Name = "GraphControl";
            // 
            // CalculationTabPage
            // 
            this.CalculationTabPage.Controls.Add(this.CalculationControl);
            this.CalculationTabPage.Name = "CalculationTabPage";
            this.CalculationTabPage.Text = "Расчёт";
            // 
            // GraphTabPage
            // 
            this.GraphTabPage.Controls.Add(this.GraphControl);
            this.GraphTabPage.Name = "GraphTabPage";
            this.GraphTabPage.Text = "График";
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.CalculationTabPage);
            this.MainTabControl.Controls.Add(this.GraphTabPage);
            this.MainTabControl.Dock = DockStyle.Fill;
            this.MainTabControl.Name = "MainTabControl";
            // 
            // MainForm
            // 
            this.ClientSize = new Size(1450, 475);
            this.Controls.Add(this.MainTabControl);
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Излучение плазмы";
            this.MainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
