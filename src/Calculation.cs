/*
 * Turns three space-separated number lists typed by the user into per-point results and shows them
 * as text. Typing only copies each box's text into a static string. The sync button parses those
 * strings into three input lists and sets the point count. The calculation button does nothing
 * while that count is 0; otherwise it rebuilds the derived lists from the inputs and appends the
 * results to the output box. All state is static, so every instance shares it, and the public
 * getters let other code read the last results through any instance.
 */
using Siticone.Desktop.UI.WinForms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace RadiationOfPlasma.UserControls
{
    public class Calculation : UserControl
    {
        private SiticoneButton CalculationBtn;
        private SiticoneTextBox ValidITextBox;
        private SiticoneTextBox BackGroundIValueTextBox;
        private SiticoneTextBox ConcentrationTextBoxValue;
        private SiticoneButton SyncCalculationBtn;
        private RichTextBox CalculationResultTextBox;
        private IContainer components = null;

        /// <summary>
        /// Number of synchronised points. A value of 0 means no successful sync, which makes the
        /// calculation button do nothing and the getter report no signals.
        /// </summary>
        static int _amountOfSignalM = 0;

        static List<double> _signalIntensity = new List<double>();

        static List<double> _summaryIntensity = new List<double>();

        static List<double> _validAnalyticalSignal = new List<double>();

        static List<double> _differenceAnalyticalSignal = new List<double>();

        static List<double> _realAnalyticalSignal = new List<double> ();

        static List<double> _fakeAnalyticalSignal = new List<double>();

        static List<double> _fakeSumAnalyticalSignal = new List<double>();

        static List<double> _concentrationValueList = new List<double>();

        static List<double> _deltaConcentrationValueList = new List<double>();

        static List<double> _deltaIValueList = new List<double>();

        /// <summary>
        /// Raw text of the boxes as last typed; the sync button parses these copies, not the boxes
        /// themselves.
        /// </summary>
        static string _validValueI = "";

        static string _backgroundValueI = "";

        static string _concentrationValue = "";

        /// <summary>
        /// Per-point result after division by the squared concentration delta; _fakeResult holds
        /// the same values before that division.
        /// </summary>
        static List<double> _resultSum = new List<double>();

        static List<double> _fakeResult = new List<double>();


        public Calculation() => InitializeComponent();

        /// <summary>
        /// Requires a prior successful sync, after which all three input lists have
        /// _amountOfSignalM entries, which every loop below indexes. Worked example: valid 3 5,
        /// background 1 2 and concentration 1 3 give results 0 and 0.25, or 0 and 1 before the
        /// division.
        /// </summary>
        private void CalculationBtn_Click(object sender, EventArgs e)
        {
            if (_amountOfSignalM != 0)
            {
                // Each press computes afresh from the synchronised values.
                foreach (List<double> list in new[] { _differenceAnalyticalSignal, _summaryIntensity, _realAnalyticalSignal, _fakeSumAnalyticalSignal, _signalIntensity, _deltaConcentrationValueList, _deltaIValueList, _resultSum, _fakeResult })
                {
                    list.Clear();
                }
                //Действительное значение I - фоновое значение I = Разность аналитического сигнала
                for (int i = 0; i < _amountOfSignalM; i++)
                {
                    // Valid minus background per point: 3-1=2 and 5-2=3 in the example.
                    _differenceAnalyticalSignal.Add(_validAnalyticalSignal[i] - _fakeAnalyticalSignal[i]);
                }

                //Действительный сигнал + Разность аналитического сигнала
                int k = 0;
                while (k < _amountOfSignalM)
                {
                    try
                    {
                        // Equals twice the valid value minus the background: 3+2=5 and 5+3=8.
                        _summaryIntensity.Add(_validAnalyticalSignal[k] + _differenceAnalyticalSignal[k]);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    ++k;
                }

                //Действительное значение сигнала
                for (int i = 0; i < _amountOfSignalM; i++)
                {
                    // Running sum of the valid values, recomputed from index 0 for each i, so the
                    // work grows with the square of the count: 3 and 8.
                    double temp = 0;
                    for (int j = 0; j <= i; j++)
                    {
                        temp += _validAnalyticalSignal[j];
                    }
                    _realAnalyticalSignal.Add(temp);
                }
                //Фоновое значение
                for (int i = 0; i < _amountOfSignalM; i++)
                {
                    // Running sum of the differences: 2 and 5.
                    double temp = 0;
                    for (int j = 0; j <= i; j++)
                    {
                        temp += _differenceAnalyticalSignal[j];
                    }
                    _fakeSumAnalyticalSignal.Add(temp);
                }

                //Интенсивность сигнала
                for (int i = 0; i < _amountOfSignalM; i++)
                {
                    // Sum of both running totals: 5 and 13.
                    _signalIntensity.Add(_realAnalyticalSignal[i] + _fakeSumAnalyticalSignal[i]);
                }

                //Получение дельта значений
                for (int i = 0; i < _amountOfSignalM; i++)
                {
                    // Index 0 keeps the first values themselves, while later indices are offsets
                    // from index 0. This gives concentration deltas 1 and 2 and intensity deltas 5
                    // and 8.
                    if (i > 0)
                    {
                        _deltaConcentrationValueList.Add(_concentrationValueList[i] - _concentrationValueList[0]);
                        _deltaIValueList.Add(_signalIntensity[i] - _signalIntensity[0]);
                    }
                    else
                    {
                        _deltaConcentrationValueList.Add(_concentrationValueList[0]);
                        _deltaIValueList.Add(_signalIntensity[0]);
                    }
                }
                // Built from array copies of the two delta lists, each with _amountOfSignalM
                // entries.
                LSM lsm = new LSM(_deltaConcentrationValueList.ToArray(), _deltaIValueList.ToArray());
                lsm.Polynomial(2);

                for (int i = 0; i < _amountOfSignalM; i++)
                {
                    System.Diagnostics.Debug.WriteLine(string.Format("{0} {1} {2}", _resultSum.Count, _deltaConcentrationValueList.Count, _summaryIntensity.Count));
                    // Squared gap between the concentration offset and the offset of
                    // _summaryIntensity, not of _signalIntensity: for i=1, (3-1)-(8-5)=-1, which
                    // squares to 1. At i=0 both offsets are 0, so the value is 0.
                    _resultSum.Add(Math.Pow(_concentrationValueList[i] - _concentrationValueList[0] - (_summaryIntensity[i] - _summaryIntensity[0]), 2));
                    // Copied before the division below, so _fakeResult keeps the undivided value.
                    _fakeResult.Add(_resultSum[i]);
                    // Divides by the squared concentration delta, so 1/2² = 0.25. At i=0 the
                    // divisor is the first concentration squared, so a first concentration of 0
                    // gives 0/0, which is NaN. A later concentration equal to the first gives
                    // infinity or NaN.
                    _resultSum[i] /= Math.Pow(_deltaConcentrationValueList[i], 2);
                }

                // Appends rather than replaces, so the sync message and earlier runs stay above
                // the new output.
                CalculationResultTextBox.Text += string.Format("\nКоличество введенных значений: {0}\n", _amountOfSignalM);
                CalculationResultTextBox.Text += "\nТочные значения фонового сигнала:\n";
                for (int i = 0; i < _resultSum.Count; i++)
                {
                    CalculationResultTextBox.Text += string.Format("{0} ", _resultSum[i]);
                }
                CalculationResultTextBox.Text += "\nЗначение при обычном рассчете:\n";
                // Both loops run to _resultSum.Count, which equals _fakeResult.Count because each
                // pass above adds to both.
                for (int i = 0; i < _resultSum.Count; i++)
                {
                    CalculationResultTextBox.Text += string.Format("{0} ", _fakeResult[i]);
                }
                CalculationResultTextBox.SelectionFont = new Font("Times New Roman", 18, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Only copies the text and parses nothing, so edits made after a sync have no effect until
        /// the next sync.
        /// </summary>
        private void ValidITextBox_TextChanged(object sender, EventArgs e)
        {
            _validValueI = ValidITextBox.Text;
        }

        private void BackGroundIValueTextBox_TextChanged(object sender, EventArgs e)
        {
            _backgroundValueI = BackGroundIValueTextBox.Text;
        }

        private void ConcentrationTextBoxValue_TextChanged(object sender, EventArgs e)
        {
            _concentrationValue = ConcentrationTextBoxValue.Text;
        }

        /// <summary>
        /// Parses the stored strings in the order valid, background, concentration. A rejected
        /// token aborts with the count still 0, so lists parsed before it stay filled and later
        /// ones stay empty.
        /// </summary>
        private void SyncCalculationBtn_Click(object sender, EventArgs e)
        {
            // A new sync replaces the stored values; the count stays 0 until all three lists are read.
            _amountOfSignalM = 0;
            foreach (List<double> list in new[] { _validAnalyticalSignal, _fakeAnalyticalSignal, _concentrationValueList })
            {
                list.Clear();
            }
            // Splitting on single spaces yields empty tokens for repeated spaces, as in "1  2";
            // the length check below skips them.
            string[] words = _validValueI.Split(' ');

            // перебор слов
            foreach (string item in words)
            {
                if (item != null && item.Length > 0)
                {
                    // TryParse follows the current culture's decimal separator. Tokens it rejects
                    // go to Convert.ToInt32, which throws on non-numeric text; the sync then stops with a message.
                    if (double.TryParse(item, out double result))
                    {
                        _validAnalyticalSignal.Add(result);
                    }
                    else
                    {
                        try
                        {
                            _validAnalyticalSignal.Add(Convert.ToInt32(item));
                        }
                        catch (FormatException)
                        {
                            MessageBox.Show(string.Format("Неверное значение: {0}", item));
                            return;
                        }
                    }
                }
            }

            words = _backgroundValueI.Split(' ');

            // перебор слов
            foreach (string item in words)
            {
                if (item != null && item.Length > 0)
                {
                    if (double.TryParse(item, out double result))
                    {
                        _fakeAnalyticalSignal.Add(result);
                    }
                    else
                    {
                        try
                        {
                            _fakeAnalyticalSignal.Add(Convert.ToInt32(item));
                        }
                        catch (FormatException)
                        {
                            MessageBox.Show(string.Format("Неверное значение: {0}", item));
                            return;
                        }
                    }
                }
            }

            words = _concentrationValue.Split(' ');

            // перебор слов
            foreach (string item in words)
            {
                if (item != null && item.Length > 0)
                {
                    if (double.TryParse(item, out double result))
                    {
                        _concentrationValueList.Add(result);
                    }
                    else
                    {
                        try
                        {
                            _concentrationValueList.Add(Convert.ToInt32(item));
                        }
                        catch (FormatException)
                        {
                            MessageBox.Show(string.Format("Неверное значение: {0}", item));
                            return;
                        }
                    }
                }
            }

            // The valid list sets the count and the other two must match it; for example, 3, 3 and
            // 2 entries fail and reset the count to 0.
            _amountOfSignalM = _validAnalyticalSignal.Count;

            if (_amountOfSignalM != _fakeAnalyticalSignal.Count || _amountOfSignalM != _concentrationValueList.Count)
            {
                MessageBox.Show("Несовпадение количества значений!");
                _amountOfSignalM = 0;
                return;
            }
            // Replaces the output text, removing results shown by earlier calculations.
            CalculationResultTextBox.Text = "Успешная синхронизация. Значения сохранены!";
        }

        /// <summary>
        /// Returns 0 for a position past the end of the list, such as before any calculation has
        /// run. A new sync does not clear the derived lists, so until the next calculation the
        /// getters return the previous run's values.
        /// </summary>
        public double GetCalculationValue(int Position)
        {
            if (Position <= _resultSum.Count-1)
                return _resultSum[Position];
            return 0;
        }

        public double GetFakeCalculationValue(int Position)
        {
            if (Position <= _fakeResult.Count-1)
                return _fakeResult[Position];
            return 0;
        }

        /// <summary>
        /// Can be nonzero while the result lists are still empty, if a sync succeeded but no
        /// calculation has run yet.
        /// </summary>
        public int GetAmountOfSignals()
            => _amountOfSignalM;
        /// <summary>
        /// Index 0 holds the first concentration itself rather than 0.
        /// </summary>
        public double GetDeltaValueC(int Position)
        {
            if (Position <= _deltaConcentrationValueList.Count-1)
                return _deltaConcentrationValueList[Position];
            return 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Click and TextChanged handlers. Without the TextChanged
        /// wiring, the static text copies would never change.
        /// </summary>
        private void InitializeComponent()
        {
            this.CalculationBtn = new SiticoneButton();
            this.ValidITextBox = new SiticoneTextBox();
            this.BackGroundIValueTextBox = new SiticoneTextBox();
            this.ConcentrationTextBoxValue = new SiticoneTextBox();
            this.SyncCalculationBtn = new SiticoneButton();
            this.CalculationResultTextBox = new RichTextBox();
            this.SuspendLayout();
            // 
            // CalculationBtn
            // 
            this.CalculationBtn.Animated = true;
            this.CalculationBtn.BorderRadius = 5;
            this.CalculationBtn.CheckedState.Parent = this.CalculationBtn;
            this.CalculationBtn.Cursor = Cursors.Hand;
            this.CalculationBtn.CustomImages.Parent = this.CalculationBtn;
            this.CalculationBtn.DisabledState.BorderColor = Color.DarkGray;
            this.CalculationBtn.DisabledState.CustomBorderColor = Color.DarkGray;
            this.CalculationBtn.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.CalculationBtn.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.CalculationBtn.DisabledState.Parent = this.CalculationBtn;
            this.CalculationBtn.FillColor = SystemColors.HotTrack;
            this.CalculationBtn.Font = new Font("Bahnschrift Condensed", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CalculationBtn.ForeColor = Color.Black;
            this.CalculationBtn.HoverState.Parent = this.CalculationBtn;
            this.CalculationBtn.Location = new Point(649, 333);
            this.CalculationBtn.Name = "CalculationBtn";
            this.CalculationBtn.ShadowDecoration.Parent = this.CalculationBtn;
            this.CalculationBtn.Size = new Size(200, 45);
            this.CalculationBtn.TabIndex = 8;
            this.CalculationBtn.Text = "Расчёт";
            this.CalculationBtn.Click += new EventHandler(this.CalculationBtn_Click);
            // 
            // ValidITextBox
            // 
            this.ValidITextBox.Cursor = Cursors.IBeam;
            this.ValidITextBox.DefaultText = "";
            this.ValidITextBox.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            this.ValidITextBox.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            this.ValidITextBox.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            this.ValidITextBox.DisabledState.Parent = this.ValidITextBox;
            this.ValidITextBox.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            this.ValidITextBox.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            this.ValidITextBox.FocusedState.Parent = this.ValidITextBox;
            this.ValidITextBox.Font = new Font("Segoe UI", 9F);
            this.ValidITextBox.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            this.ValidITextBox.HoverState.Parent = this.ValidITextBox;
            this.ValidITextBox.Location = new Point(76, 36);
            this.ValidITextBox.Name = "ValidITextBox";
            this.ValidITextBox.PasswordChar = '\0';
            this.ValidITextBox.PlaceholderText = "Введите действительное значение I";
            this.ValidITextBox.SelectedText = "";
            this.ValidITextBox.ShadowDecoration.Parent = this.ValidITextBox;
            this.ValidITextBox.Size = new Size(209, 36);
            this.ValidITextBox.TabIndex = 9;
            this.ValidITextBox.TextAlign = HorizontalAlignment.Center;
            this.ValidITextBox.TextChanged += new EventHandler(this.ValidITextBox_TextChanged);
            // 
            // BackGroundIValueTextBox
            // 
            this.BackGroundIValueTextBox.Cursor = Cursors.IBeam;
            this.BackGroundIValueTextBox.DefaultText = "";
            this.BackGroundIValueTextBox.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            this.BackGroundIValueTextBox.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            this.BackGroundIValueTextBox.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            this.BackGroundIValueTextBox.DisabledState.Parent = this.BackGroundIValueTextBox;
            this.BackGroundIValueTextBox.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            this.BackGroundIValueTextBox.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            this.BackGroundIValueTextBox.FocusedState.Parent = this.BackGroundIValueTextBox;
            this.BackGroundIValueTextBox.Font = new Font("Segoe UI", 9F);
            this.BackGroundIValueTextBox.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            this.BackGroundIValueTextBox.HoverState.Parent = this.BackGroundIValueTextBox;
            this.BackGroundIValueTextBox.Location = new Point(76, 97);
            this.BackGroundIValueTextBox.Name = "BackGroundIValueTextBox";
            this.BackGroundIValueTextBox.PasswordChar = '\0';
            this.BackGroundIValueTextBox.PlaceholderText = "Введите фоновое значение I";
            this.BackGroundIValueTextBox.SelectedText = "";
            this.BackGroundIValueTextBox.ShadowDecoration.Parent = this.BackGroundIValueTextBox;
            this.BackGroundIValueTextBox.Size = new Size(209, 36);
            this.BackGroundIValueTextBox.TabIndex = 10;
            this.BackGroundIValueTextBox.TextAlign = HorizontalAlignment.Center;
            this.BackGroundIValueTextBox.TextChanged += new EventHandler(this.BackGroundIValueTextBox_TextChanged);
            // 
            // ConcentrationTextBoxValue
            // 
            this.ConcentrationTextBoxValue.Cursor = Cursors.IBeam;
            this.ConcentrationTextBoxValue.DefaultText = "";
            this.ConcentrationTextBoxValue.DisabledState.BorderColor = Color.FromArgb(208, 208, 208);
            this.ConcentrationTextBoxValue.DisabledState.FillColor = Color.FromArgb(226, 226, 226);
            this.ConcentrationTextBoxValue.DisabledState.ForeColor = Color.FromArgb(138, 138, 138);
            this.ConcentrationTextBoxValue.DisabledState.Parent = this.ConcentrationTextBoxValue;
            this.ConcentrationTextBoxValue.DisabledState.PlaceholderForeColor = Color.FromArgb(138, 138, 138);
            this.ConcentrationTextBoxValue.FocusedState.BorderColor = Color.FromArgb(94, 148, 255);
            this.ConcentrationTextBoxValue.FocusedState.Parent = this.ConcentrationTextBoxValue;
            this.ConcentrationTextBoxValue.Font = new Font("Segoe UI", 9F);
            this.ConcentrationTextBoxValue.HoverState.BorderColor = Color.FromArgb(94, 148, 255);
            this.ConcentrationTextBoxValue.HoverState.Parent = this.ConcentrationTextBoxValue;
            this.ConcentrationTextBoxValue.Location = new Point(76, 155);
            this.ConcentrationTextBoxValue.Name = "ConcentrationTextBoxValue";
            this.ConcentrationTextBoxValue.PasswordChar = '\0';
            this.ConcentrationTextBoxValue.PlaceholderText = "Введите концентрацию примеси C";
            this.ConcentrationTextBoxValue.SelectedText = "";
            this.ConcentrationTextBoxValue.ShadowDecoration.Parent = this.ConcentrationTextBoxValue;
            this.ConcentrationTextBoxValue.Size = new Size(209, 36);
            this.ConcentrationTextBoxValue.TabIndex = 11;
            this.ConcentrationTextBoxValue.TextAlign = HorizontalAlignment.Center;
            this.ConcentrationTextBoxValue.TextChanged += new EventHandler(this.ConcentrationTextBoxValue_TextChanged);
            // 
            // SyncCalculationBtn
            // 
            this.SyncCalculationBtn.Animated = true;
            this.SyncCalculationBtn.BorderRadius = 5;
            this.SyncCalculationBtn.CheckedState.Parent = this.SyncCalculationBtn;
            this.SyncCalculationBtn.Cursor = Cursors.Hand;
            this.SyncCalculationBtn.CustomImages.Parent = this.SyncCalculationBtn;
            this.SyncCalculationBtn.DisabledState.BorderColor = Color.DarkGray;
            this.SyncCalculationBtn.DisabledState.CustomBorderColor = Color.DarkGray;
            this.SyncCalculationBtn.DisabledState.FillColor = Color.FromArgb(169, 169, 169);
            this.SyncCalculationBtn.DisabledState.ForeColor = Color.FromArgb(141, 141, 141);
            this.SyncCalculationBtn.DisabledState.Parent = this.SyncCalculationBtn;
            this.SyncCalculationBtn.FillColor = Color.Aqua;
            this.SyncCalculationBtn.Font = new Font("Bahnschrift Condensed", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SyncCalculationBtn.ForeColor = Color.Black;
            this.SyncCalculationBtn.HoverState.Parent = this.SyncCalculationBtn;
            this.SyncCalculationBtn.Location = new Point(76, 222);
            this.SyncCalculationBtn.Name = "SyncCalculationBtn";
            this.SyncCalculationBtn.ShadowDecoration.Parent = this.SyncCalculationBtn;
            this.SyncCalculationBtn.Size = new Size(209, 45);
            this.SyncCalculationBtn.TabIndex = 12;
            this.SyncCalculationBtn.Text = "Синхронизировать";
            this.SyncCalculationBtn.Click += new EventHandler(this.SyncCalculationBtn_Click);
            // 
            // CalculationResultTextBox
            // 
            this.CalculationResultTextBox.Font = new Font("Times New Roman", 16F);
            this.CalculationResultTextBox.Location = new Point(367, 36);
            this.CalculationResultTextBox.Name = "CalculationResultTextBox";
            this.CalculationResultTextBox.Size = new Size(482, 231);
            this.CalculationResultTextBox.TabIndex = 13;
            this.CalculationResultTextBox.Text = "";
            // 
            // Calculation
            // 
            this.AutoScaleDimensions = new SizeF(5F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(17, 23, 43);
            this.Controls.Add(this.CalculationResultTextBox);
            this.Controls.Add(this.SyncCalculationBtn);
            this.Controls.Add(this.ConcentrationTextBoxValue);
            this.Controls.Add(this.BackGroundIValueTextBox);
            this.Controls.Add(this.ValidITextBox);
            this.Controls.Add(this.CalculationBtn);
            this.Font = new Font("Bahnschrift Condensed", 10F);
            this.ForeColor = Color.White;
            this.Margin = new Padding(2, 4, 2, 4);
            this.Name = "Calculation";
            this.Size = new Size(896, 413);
            this.ResumeLayout(false);
        }
    }
}
