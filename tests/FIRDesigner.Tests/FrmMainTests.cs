/*
 * Tests frmMain's startup design, control wiring, response painting and Verilog text generators.
 * The Call and Field helpers use reflection to reach private handlers and fields. Loaded runs the
 * load handler so the default filter, coefficient list and scale are in place before a test reads
 * them. Tests of generators or control state alone construct the form without loading it, and each
 * form is disposed by its using block.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace FIRDesigner.Tests
{
    // frmMain's handlers and generators are private: they are reached by reflection.
    public class FrmMainTests
    {
        static object Call(frmMain form, string name, params object[] args)
        {
            // If no private instance method has that name, GetMethod returns null and the test
            // fails with NullReferenceException; exceptions thrown inside the method arrive
            // wrapped in TargetInvocationException.
            return typeof(frmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        static T Field<T>(frmMain form, string name)
        {
            // A missing field name likewise ends in NullReferenceException, and a field of another
            // type fails the cast.
            return (T)typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static frmMain Loaded()
        {
            frmMain form = new frmMain();
            // Passes the form as sender and empty args, as the Load event would.
            Call(form, "Form1_Load", form, EventArgs.Empty);
            return form;
        }

        [Fact]
        public void StartDesignsTheDefaultHammingLowPassAndListsItsCoefficients()
        {
            using (frmMain form = Loaded())
            {
                FilterFIR fir = Field<FilterFIR>(form, "fir");
                // Splitting on CR and LF and dropping empty entries leaves one line per
                // coefficient.
                string[] lines = Field<TextBox>(form, "txtCoeff").Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(65, lines.Length);
                Assert.Equal(65, fir.Taps);
                // The centre tap of 65 is index 32; for a low-pass at cutoff 0.5 it equals the
                // cutoff.
                Assert.Equal(0.5, fir[32], 12);
                for (int i = 0; i < lines.Length; i++)
                {
                    Assert.Equal(fir[i], Double.Parse(lines[i]), 12);
                }
                // The loaded default must match an explicitly built Hamming low-pass with 65 taps
                // at cutoff 0.5 to 15 decimals.
                Assert.Equal(new FilterFIR(true, FilterWindowTypes.Hamming, 65, 0.5)[1], fir[1], 15);
            }
        }

        [Fact]
        public void KaiserBetaIsEnabledOnlyWhileKaiserIsChosen()
        {
            using (frmMain form = new frmMain())
            {
                ComboBox cmbWindow = Field<ComboBox>(form, "cmbWindow");
                NumericUpDown numKaiserBeta = Field<NumericUpDown>(form, "numKaiserBeta");
                // Index 5 is expected to enable the beta box and index 4 to disable it again.
                cmbWindow.SelectedIndex = 5;
                Assert.True(numKaiserBeta.Enabled);
                cmbWindow.SelectedIndex = 4;
                Assert.False(numKaiserBeta.Enabled);
            }
        }

        [Fact]
        public void ApplyWritesTheOverflowScaleThatTheScaleBoxEnables()
        {
            using (frmMain form = Loaded())
            {
                FilterFIR fir = Field<FilterFIR>(form, "fir");
                double peak = 0, mag, phase;
                // Samples 8·Taps + 1 frequencies evenly from 0 to 1 inclusive to find the peak
                // magnitude.
                for (int i = 0; i <= fir.Taps * 8; i++)
                {
                    fir.FreqResp((double)i / (fir.Taps * 8), out mag, out phase);
                    peak = Math.Max(peak, mag);
                }
                TextBox txtScl = Field<TextBox>(form, "txtScl");
                // The expected scale is 32766/32768 divided by the peak; a peak of exactly 1.0
                // would give about 0.99994.
                Assert.Equal(32766.0 / 32768.0 / peak, Double.Parse(txtScl.Text), 5);
                // The scale box starts disabled and is enabled only once the checkbox is checked.
                Assert.False(txtScl.Enabled);
                Field<CheckBox>(form, "chkCoeffScl").Checked = true;
                Assert.True(txtScl.Enabled);
            }
        }

        [Fact]
        public void PaintDrawsTheCurveOnTheGraphicsItIsHanded()
        {
            using (frmMain form = Loaded())
            {
                PictureBox picMain = Field<PictureBox>(form, "picMain");
                using (Bitmap bmp = new Bitmap(picMain.Width, picMain.Height))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The paint handler is called directly with a Graphics drawn onto the bitmap,
                    // so its pixels can be read back.
                    Call(form, "picMain_Paint", picMain, new PaintEventArgs(g, new Rectangle(0, 0, bmp.Width, bmp.Height)));
                    bool found = false;
                    // Searches the left quarter and top tenth of the image for a YellowGreen
                    // pixel.
                    for (int x = 0; x < bmp.Width / 4; x++)
                    {
                        for (int y = 0; y < bmp.Height / 10; y++)
                        {
                            found |= bmp.GetPixel(x, y).ToArgb() == Color.YellowGreen.ToArgb();
                        }
                    }
                    Assert.True(found);
                }
            }
        }

        [Fact]
        public void YesAnswerGeneratesOneCsdMultiplierPerDistinctCoefficient()
        {
            using (frmMain form = new frmMain())
            {
                // The taps are symmetric and the distinct nonzero magnitudes are 0.25 and 0.75, so
                // the text holds two multiplier modules plus the filter module.
                string v = (string)Call(form, "csdFIRGen", new double[] { 0.25, -0.75, 0, -0.75, 0.25 }, 16, "fir");
                Assert.Equal(3, Regex.Matches(v, "^module ", RegexOptions.Multiline).Count);
                // 0.75 = 1 - 1/4; 0.25 = 1/4.
                Assert.Contains("module fir_CSDMult_p750000000000000" + Environment.NewLine, v);
                // Sign-extended shift by 2: in[15:14] fills the top bits of a 16-bit input.
                Assert.Contains("assign out = + in[15:0] - {shiftSign[15:14], in[15:2]};", v);
                Assert.Contains("assign out = + {shiftSign[15:14], in[15:2]};", v);
                Assert.Contains("fir_CSDMult_p750000000000000 mult0p750000000000000(In, prod_0p750000000000000);", v);
                // Transposed form: the output adds the last product to delay[0], and a negative
                // coefficient turns the addition into a subtraction.
                Assert.Contains("Out <= delay[0] + prod_0p250000000000000;", v);
                Assert.Contains("delay[0] <= delay[1] - prod_0p750000000000000;", v);
                // The zero coefficient leaves a plain register shift with no product.
                Assert.Contains("delay[1] <= delay[2];", v);
                Assert.DoesNotContain("p000000000000000", v);
            }
        }

        [Theory]
        [InlineData("+ a - b + c", "+ a - b + c")]
        [InlineData("+ a - b + c - d", "(a - b) + (c - d)")]
        [InlineData("- a + b - c + d", "- (a - b) - (c - d)")]
        public void FlatAddGroupsFourOrMoreTermsIntoATree(string expr, string tree)
        {
            using (frmMain form = new frmMain())
            {
                // Three terms pass through unchanged; four are paired as (a - b) and (c - d), and
                // a leading minus is moved outside the first group.
                Assert.Equal(tree, Call(form, "flatAdd2Tree", expr));
            }
        }

        [Fact]
        public void NoAnswerGeneratesSteppedFirWithCoefficientRom()
        {
            using (frmMain form = new frmMain())
            {
                // The out parameter at index 3 is written back into this array by Invoke, so the
                // array must be kept.
                object[] args = { new double[] { -0.5, 0.25, -0.5 }, 16, "fir", null };
                string v = (string)Call(form, "stepedTransposedFIRGen", args);
                // One ROM line per distinct magnitude: "@", an 8-digit hex address, a tab, then
                // the value. At width 16, 0.5 gives 0x4000 and 0.25 gives 0x2000.
                Assert.Equal("@00000000\t4000" + Environment.NewLine + "@00000001\t2000" + Environment.NewLine, args[3]);
                Assert.Contains("module fir_CoefficientRom", v);
                Assert.Contains("$readmemh(\"fir.dat\", rom);", v);
                Assert.Contains("module fir" + Environment.NewLine, v);
                Assert.Contains("fir_CoefficientRom #(W) coeffRom(next_step, Clock, mr);", v);
                Assert.Contains("prod_0p500000000000000 <= mp;", v);
                Assert.Contains("Out <= delay[0] - prod_0p500000000000000;", v);
                Assert.Contains("delay[0] <= delay[1] + mp;", v);
                // At width 64 the same 0.5 widens to 16 hex digits: 0x4000000000000000.
                args[1] = 64;
                Call(form, "stepedTransposedFIRGen", args);
                Assert.StartsWith("@00000000\t4000000000000000", (string)args[3]);
            }
        }
    }
}
