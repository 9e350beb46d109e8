/*
 * Drives a window-method FIR design form: btnApply_Click builds a FilterFIR from the pass type,
 * window, Kaiser beta, order and normalized cutoff, lists its coefficients in txtCoeff and plots
 * the response in picMain. The plot pass also records the response peak in resMax, which
 * btnApply_Click turns into a suggested scale that keeps quantized outputs inside the chosen data
 * width. btnGenCode_Click reads the coefficients back from txtCoeff, so hand-edited values are
 * used too, applies the optional scale and writes a Verilog file. At the user's choice it emits
 * either one CSD shift-and-add multiplier module per distinct coefficient magnitude feeding a
 * transposed filter, or a stepped design that reuses one multiplier over several clocks and also
 * writes a coefficient ROM data file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;


namespace FIRDesigner
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Pens for the response curve, the 20 dB grid and tenth-frequency lines, and the fainter
        /// intermediate 10 dB lines.
        /// </summary>
        Pen p = new Pen(Color.YellowGreen, 2);
        Pen gp = new Pen(Color.FromArgb(255,192,192,192));
        Pen gp1 = new Pen(Color.FromArgb(255, 64, 64, 64));
        /// <summary>
        /// Built by btnApply_Click and read by picMain_Paint, so a filter has to exist before any
        /// plot; Form1_Load provides the first one.
        /// </summary>
        FilterFIR fir;

        /// <summary>
        /// Holds the drawing surface of the latest paint pass; each call to picMain_Paint replaces
        /// it.
        /// </summary>
        Graphics g;

        /// <summary>
        /// Peak of the plotted response: picMain_Paint stores it in decibels, then btnApply_Click
        /// converts it in place to a linear gain, so its unit depends on which of the two ran last.
        /// </summary>
        double resMax;

        double passBandCF;
        double passBandRipple;
        double stopBandCF;
        double stopBandAttenuation;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting SelectedIndex raises cmbWindow_SelectedIndexChanged, which disables the Kaiser
        /// beta input for Hamming; the forced Apply then builds the first filter so the plot has
        /// data.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            cmbWindow.SelectedIndex = (int)FilterWindowTypes.Hamming;
            btnApply_Click(btnApply, null);
        }

        /// <summary>
        /// The beta value only matters for the Kaiser window, so its label and input are enabled
        /// just for that entry; the index comparison relies on the list order matching
        /// FilterWindowTypes.
        /// </summary>
        private void cmbWindow_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox sdr = sender  as ComboBox;
            
            if (sdr.SelectedIndex == (int)FilterWindowTypes.Kaiser)
            {
                label3.Enabled = true;
                numKaiserBeta.Enabled = true;
            }
            else
            {
                label3.Enabled = false;
                numKaiserBeta.Enabled = false;
            }
        }

        /// <summary>
        /// Runs both as the paint handler and directly from btnApply_Click with e null, in which
        /// case it draws through CreateGraphics; its curve pass also refreshes resMax.
        /// </summary>
        private void picMain_Paint(object sender, PaintEventArgs e)
        {
            PictureBox picMain = sender as PictureBox;
            this.g = (e != null) ? e.Graphics : picMain.CreateGraphics();

            // Clear screen picture box first.
            this.g.Clear(Color.Black);

            // Graph frequency responce.
            // Vertical info.
            for (double f = 0; f >= -120; f -= 20)
            {
                // Decibels map to height by y = H * (0.05 - 0.0075 * dB): 0 dB sits at 5 % of the
                // height and -120 dB at 95 %, so with H = 262 the -20 dB line lands near pixel 52.
                this.g.DrawLine(this.gp, 0, (float)(picMain.Height * (-0.0075 * f + 0.05)),
                    picMain.Width, (float)(picMain.Height * (-0.0075 * f + 0.05)));
            }
            for (double f = -10; f >= -110; f -= 20)
            {
                // Fainter lines at the odd multiples of 10 dB, from -10 down to -110 dB.
                this.g.DrawLine(this.gp1, 0, (float)(picMain.Height * (-0.0075 * f + 0.05)),
                    picMain.Width, (float)(picMain.Height * (-0.0075 * f + 0.05)));
            }
            // Horizontal info.
            for (double f = 0; f <= 1; f += 0.1)
            {
                // Vertical lines at each tenth of the normalized frequency axis, which spans the
                // full width from 0 to 1.
                this.g.DrawLine(this.gp, (float)(f * picMain.Width), 
                    0, (float)(f * picMain.Width), picMain.Height);
            }

            double prevRes, Mag, Phase;

            // Eight response samples per tap, independent of the pixel width: the default order 64
            // gives 65 taps and so 520 segments.
            int totalCalcs = fir.Taps * 8;
            double curRes;
            int x1, x2;
            int y1, y2;
            // The value at frequency 0 seeds both the running peak and the start point of the
            // first segment.
            resMax = prevRes = (float)fir.FreqResp(0, out Mag, out Phase);
            for (int i = 1; i <= totalCalcs; i++)
            {
                // Sample i is taken at normalized frequency i / totalCalcs, so the last sample
                // lands exactly on 1.
                curRes = (float)fir.FreqResp(((float)(i)) / totalCalcs, out Mag, out Phase);

                // Integer division spreads the samples over the width; when there are more samples
                // than pixels, neighbouring x values repeat.
                x1 = ((i - 1) * picMain.Width) / totalCalcs;
                x2 = ((i)*picMain.Width) / totalCalcs;

                // Same decibel-to-height mapping as the grid lines, truncated to whole pixels.
                y1 = (int)(picMain.Height * (-0.0075 * prevRes + 0.05));
                y2 = (int)(picMain.Height * (-0.0075 * curRes + 0.05));
                // Segments that collapse to a single point are not drawn.
                if (y1 != y2 || x1 != x2)
                {
                    this.g.DrawLine(this.p, x1, y1, x2, y2);
                }
                prevRes = curRes;
                // The running maximum stays in the units FreqResp returns; btnApply_Click treats
                // it as decibels when converting it afterwards.
                if (prevRes > resMax)
                {
                    resMax = prevRes;
                }
            }
        }

        /// <summary>
        /// Rebuilds the filter from the controls, lists its coefficients, redraws and proposes a
        /// scale; the order control gives the filter order, so the tap count passed on is one more,
        /// e.g. 64 becomes 65.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            fir = new FilterFIR(this.rdoLowPass.Checked, (FilterWindowTypes)cmbWindow.SelectedIndex,
                (double)numKaiserBeta.Value, (int)numOrder.Value + 1, (double)numWc.Value);
            double Mag, Phase;
            fir.FreqResp(5000.0 / 11025.0, out Mag, out Phase);
            fir.FreqResp(2500.0 / 11025.0, out Mag, out Phase);
            fir.FreqResp(1250.0 / 11025.0, out Mag, out Phase);

            for (int i = 0; i < fir.Taps; i++)
            {
                // Each coefficient is written with 15 decimals and padded to 19 characters, one
                // per line; btnGenCode_Click parses these lines back, so the text box is the
                // hand-off between design and code generation.
                sb.AppendLine(fir[i].ToString("0.000000000000000").PadLeft(19));
            }
            txtCoeff.Text = sb.ToString();
            // This direct paint call has to come before the next lines, because it is what
            // refreshes resMax for the new filter.
            picMain_Paint(picMain, null);
            // Converts the peak from decibels to a linear gain, e.g. 0.5 dB becomes about 1.059.
            resMax = Math.Pow(10, resMax / 20);
            // Largest magnitude a W-bit signed fraction keeps with two codes of margin, divided by
            // the peak gain: for W = 16, (32768 - 2) / 32768 is about 0.99994, and with a 1.059
            // peak the suggested scale is about 0.944.
            double scl = Math.Pow(2, (int)numWidth.Value - 1);
            scl = (scl - 2) / scl / resMax;
            txtScl.Text = scl.ToString();
        }

        /// <summary>
        /// Transform multiple addition expression to binary tree structure.
        /// </summary>
        /// <param name="expr">
        /// Multiple addition expression, looks like:
        /// (Expression) + (Expression) [+/- (Expression) ...]
        /// </param>
        /// <returns>The converted binary tree expression.</returns>
        string flatAdd2Tree(string expr)
        {
            int i;
            int cnt = 0;
            int sign = 0;
            string expr1, expr2;
            string res = "";

            expr = expr.Trim();
            
            // Counts operators after the first character, so a leading sign on the first term is
            // not counted; terms must not contain '+' or '-' themselves, which holds for the
            // bit-slice terms csdMultGen produces.
            for (i = 1; i < expr.Length; i++)
            {
                if (expr[i] == '+' || expr[i] == '-')
                {
                    sign++;
                }
            }

            // With at most two operators, i.e. three terms, the expression is returned unchanged
            // apart from trimming.
            if (sign < 3)
            {
                return expr;
            }
            
            for (i = 1; i < expr.Length; i++)
            {
                if (expr[i] == '+' || expr[i] == '-')
                {
                    cnt++;
                    // Splits at the middle operator: with three operators the split falls on the
                    // second, so "+ a - b + c - d" becomes a left part "+ a - b" and a right part
                    // "+ c - d".
                    if (cnt == (sign + 1) / 2)
                    {
                        expr1 = expr.Substring(0, i).Trim();
                        expr2 = expr.Substring(i, expr.Length - i).Trim();

                        // A negative left part becomes minus a bracket with every inner sign
                        // flipped, so "- a + b" turns into "- (a - b)"; the '?' placeholder keeps
                        // the two swaps from undoing each other.
                        if (expr1.StartsWith("-"))
                        {
                            expr1 = expr1.Substring(1, expr1.Length - 1);
                            expr1 = expr1.Replace("+", "?").Replace("-", "+").Replace("?", "-");
                            res += "- (" + flatAdd2Tree(expr1) + ")";
                        }
                        else if (expr1.StartsWith("+"))
                        {
                             // A leading plus is simply dropped before recursing.
                             expr1 = expr1.Substring(1, expr1.Length - 1);
                            res += "(" + flatAdd2Tree(expr1) + ")";
                        }
                        else
                        {
                            res += "(" + flatAdd2Tree(expr1) + ")";
                        }

                        // The right part always starts with the operator found at i; a minus is
                        // factored out with the inner signs flipped, a plus is stripped, and both
                        // parts are split again recursively until each bracket holds at most three
                        // terms.
                        if (expr2.StartsWith("-"))
                        {
                            expr2 = expr2.Substring(1, expr2.Length - 1);
                            expr2 = expr2.Replace("+", "?").Replace("-", "+").Replace("?", "-");
                            res += " - (" + flatAdd2Tree(expr2) + ")";
                        }
                        else
                        {
                            expr2 = expr2.Substring(1, expr2.Length - 1);
                            res += " + (" + flatAdd2Tree(expr2) + ")";
                        }

                        // For the example above the result is "(a - b) + (c - d)".
                        return res;
                    }
                }
            }
            return expr;
        }

        /// <summary>
        /// Generate a CSD multiplier module's name from its constant multiplier value.
        /// </summary>
        /// <param name="coeff">Constant multiplier value.</param>
        /// <returns>Name of multiplier.</returns>
        string csdMultName(double coeff)
        {
            // Builds the name from the magnitude's 15 fixed decimals after removing its first two
            // characters, which are "0." for magnitudes below 1: 0.125 gives
            // "CSDMult_p125000000000000" and -0.125 gives "CSDMult_n125000000000000".
            string res = "CSDMult_";
            res += (coeff < 0) ? 'n' : 'p';
            res += Math.Abs(coeff).ToString("0.000000000000000").Remove(0, 2);
            return res;
        }

        /// <summary>
        /// Generate Verilog HDL CSD mutiplier code.
        /// </summary>
        /// <param name="coeff">Constant multiplier value.</param>
        /// <param name="dataWidth">Data path width.</param>
        /// <param name="moduleName">Module name.</param>
        /// <returns>HDL code for generation.</returns>
        string csdMultGen(double coeff, int dataWidth, string moduleName)
        {
            int i;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder expr = new System.Text.StringBuilder();
            double vc;
            int vs;
            sbyte[] codeU = new sbyte[dataWidth];  // Unsigned CSD expression.
            sbyte[] codeCSD = new sbyte[dataWidth];    // CSD expression.
            string strDW;
            string strLenMinus1;
            bool search0;

            strDW = dataWidth.ToString();
            strLenMinus1 = (dataWidth - 1).ToString();
            // Only the magnitude is encoded as digits; the sign is applied later when the add and
            // subtract operators are chosen.
            vc = Math.Abs(coeff);
            vs = Math.Sign(coeff);

            // Step 1: Transform constant coefficients to 2's complement number. 
            for (i = 0; i < codeU.Length; i++ )
            {
                // Peels off one binary digit per pass, most significant first: codeU[0] has weight
                // 1 and codeU[i] weight 2^-i, and the remainder after dataWidth digits is dropped.
                // For 0.75 with width 4 this yields 0, 1, 1, 0.
                if (vc >= 1)
                {
                    vc -= 1;
                    codeU[i] = 1;
                }
                else
                {
                    codeU[i] = 0;
                }
                vc *= 2;
            }

            // Step 2: Implement CSD algorithm.
            search0 = true;
            // Scans from the least significant digit upward with a two-state flag: while search0
            // is set a lone 1 is kept and the bottom of a run of 1s becomes -1; in the other state
            // the run continues as 0s and the first 0 above it becomes +1. Each run of ones thus
            // turns into a +1/-1 pair and no two adjacent digits are non-zero.
            for (i = codeU.Length - 1; i > 0; i--)
            {
                if (search0)
                {
                    if (codeU[i-1] == 0 && codeU[i] == 1)
                    {
                        codeCSD[i] = 1;
                    }
                    else if (codeU[i-1] == 1 && codeU[i] == 1)
                    {
                        // For 0, 1, 1, 0: digit 3 stays 0, digit 2 is the bottom of a run and
                        // becomes -1, and digit 1 stays 0 inside the run.
                        codeCSD[i] = -1;
                        search0 = false;
                    }
                    else
                    {
                        codeCSD[i] = 0;
                    }
                }
                else
                {
                    if (codeU[i-1] == 1 && codeU[i] == 0)
                    {
                        codeCSD[i] = -1;
                    }
                    else if (codeU[i-1] == 0 && codeU[i] == 0)
                    {
                        codeCSD[i] = 1;
                        search0 = true;
                    }
                    else
                    {
                        codeCSD[i] = 0;
                    }
                }
            }

            // Digit 0 has no neighbour above it, so it is settled alone: a run still open at the
            // top is closed with a +1 there. The example ends as 1, 0, -1, 0, that is 1 - 0.25 =
            // 0.75.
            if (search0)
            {
                if (codeU[0] == 1)
                {
                    codeCSD[0] = 1;
                }
                else 
                {
                    codeCSD[0] = 0;
                }
            }
            else
            {
                if (codeU[0] == 0)
                {
                    codeCSD[0] = 1;
                    search0 = true;
                }
                else
                {
                    codeCSD[0] = 0;
                }
            }

            // Step 3: Generate code based on CSD binary number.
            // 3.1.1 Head statement section.
            sb.AppendLine("// CSD Multiplier for Coefficient " + coeff.ToString("0.000000000000000"));
            sb.AppendLine("module " + moduleName);
            // Module port declaration.
            sb.AppendLine("(");
            sb.AppendLine("    input [" + strLenMinus1 + ":0] in,");      // In (in binary numbers of 2's complement)
            sb.AppendLine("    output [" + strLenMinus1 + ":0] out");     // Out (in binary numbers of 2's complement)
            sb.AppendLine(");");

            // 3.1.2 Head statement section.
            sb.AppendLine("    wire [" + strLenMinus1 + ":0] shiftSign = " +
                "(in[" + strLenMinus1 + "] == 1'b0)? " + strDW + "'b0 : - " + strDW + "'b1;");
            // 3.2 Expression section.
            sb.Append("    assign out = ");
            expr.Length = 0;
            for (i = 0; i < codeCSD.Length; i++)
            {
                // Each non-zero digit adds or subtracts one copy of the input; multiplying the
                // digit by the coefficient's sign vs folds a negative coefficient into the
                // operators.
                if (codeCSD[i] != 0)
                {
                    if (vs * codeCSD[i] == 1)
                    {
                        expr.Append(" + ");
                    }
                    else
                    {
                        expr.Append(" - ");
                    }
                    // Digit 0, weight 1, is the input itself; digit i, weight 2^-i, is an
                    // arithmetic right shift by i, formed by placing i copies of shiftSign, the
                    // input's sign spread over all bits, above in[W-1:i]. With width 4 and i = 2
                    // the term is {shiftSign[3:2], in[3:2]}.
                    if (i == 0)
                    {
                        expr.Append("in[" + (codeCSD.Length - 1).ToString() + ":0]");
                    }
                    else
                    {
                        expr.Append("{" +
                            "shiftSign[" + (codeCSD.Length - 1).ToString() + ":" + (codeCSD.Length - i).ToString() + "]" + ", " + 
                            "in[" + (codeCSD.Length - 1).ToString() + ":" + i.ToString() + "]" + "}");
                    }
                }
            }
            // Magnitudes below 2^-(W-1), about 0.0000305 for W = 16, truncate to no non-zero
            // digits, so out is tied to zero.
            if (expr.ToString().Length == 0)// 若系数为0.
            {
                sb.Append(strDW + "'b0");
            }
            else
            {
                // Long sums are regrouped into nested brackets of at most three terms each.
                sb.Append(flatAdd2Tree(expr.ToString()));    
            }
            sb.AppendLine(";");

            // 3.3 Tail statement section.
            sb.AppendLine("endmodule");
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Returns the floor of the base-2 logarithm by counting right shifts until val is at most
        /// 1: 8 and 10 both give 3, while 1, 0 and negative values give 0.
        /// </summary>
        int log2(int val)
        {
            int res;
            res = 0;
            while (val > 1)
            {
                res++;
                val >>= 1;
            }
            return res;
        }

        /// <summary>
        /// Generate Verilog HDL FIR filter code based on CSD multipliers.
        /// </summary>
        /// <param name="coeffs">Filter coefficients.</param>
        /// <param name="dataWidth">Data width.</param>
        /// <param name="moduleName">Module name.</param>
        /// <returns>HDL code for generation.</returns>
        string csdFIRGen(double[] coeffs, int dataWidth, string moduleName)
        {
            int i;
            List<double> csdFuncList = new List<double>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int nCoeffs = coeffs.Length;
            string coeffOrMultResName;
            string strMaxDW, strShiftC;

            strMaxDW = (dataWidth - 1).ToString();
            strShiftC = "0";

            foreach (double c in coeffs)
            {
                // Zero coefficients get no multiplier; a magnitude shared by coefficients of
                // either sign gets one module, since the sign is applied at the adders.
                if (c != 0)
                {
                    double cs;

                    cs = Math.Abs(c);

                    // Duplicates are found by exact double equality, so values parsed from
                    // identical text share a module.
                    if (!csdFuncList.Contains(cs))
                    {
                        // Name and generate CSD multipier function code listing.
                        string funcName;
                        funcName = moduleName + "_" + csdMultName(cs);
                        sb.Append(csdMultGen(cs, dataWidth, funcName));
                        // Record current multiplier function to prevent duplicated function generation.
                        csdFuncList.Add(cs);
                    }
                }
            }
            sb.AppendLine();

            // Head statement section.
            sb.AppendLine("module " + moduleName);
            // Module port declaration.
            sb.AppendLine("(");
            sb.AppendLine("    input Clock,");      // Clock
            sb.AppendLine("    input ClkEn,");      // Clock enable
            sb.AppendLine("    input AsyncRst,");   // Asynchronous reset
            sb.AppendLine("    input signed [" + strMaxDW + ":0] In,");  // Input
            sb.AppendLine("    output reg signed [" + strMaxDW + ":0] Out");  // Output
            sb.AppendLine(");");
            sb.AppendLine();

            // Transversal part.
            sb.AppendLine("    reg signed [" + strMaxDW + ":0] delay[" + (nCoeffs - 2) + ":0];");

            // Multiplication part.
            // Work result variables.
            foreach (double c in csdFuncList)
            {
                // One product wire per distinct magnitude, named from its 15 decimals with the
                // point replaced by 'p', e.g. prod_0p125000000000000; the delay chain above has
                // one register fewer than the tap count.
                sb.AppendLine("    wire signed [" + strMaxDW + ":0] prod_" + c.ToString("0.000000000000000").Replace('.', 'p') + ";");
            }
            sb.AppendLine();

            // Multipliers.
            foreach (double c in csdFuncList)
            {
                // strShiftC stays "0" here, so every multiplier is fed In unshifted and drives its
                // prod_ wire through the (in, out) ports by position.
                sb.Append("    " + moduleName + "_" + csdMultName(c) + " mult" +
                    c.ToString("0.000000000000000").Replace('.', 'p'));
                sb.AppendLine("(" + (strShiftC == "0" ? "In" : "{In, " + strShiftC + "'b0}") + ", prod_" +
                    c.ToString("0.000000000000000").Replace('.', 'p') + ");");
            }
            sb.AppendLine();

            // Intergration
            sb.AppendLine("    always@(posedge Clock or posedge AsyncRst)");
            sb.AppendLine("    begin");
            sb.AppendLine("        if(AsyncRst)");
            sb.AppendLine("        begin");
            // Reset delayers.
            for (i = 0; i < nCoeffs - 1; i++)
            {
                // Reset clears each of the nCoeffs - 1 delay registers.
                sb.AppendLine("            delay[" + i + "] <= 1'b0;");
            }
            sb.AppendLine("        end");
            sb.AppendLine("        else if(ClkEn)");
            sb.AppendLine("        begin");
            // Development of delayers.
            i = 0;
            foreach (double c in coeffs)
            {
                // Emits a transposed-form update: for coefficients a, b, c the lines are Out <=
                // delay[0] + prod_a, delay[0] <= delay[1] + prod_b and delay[1] <= + prod_c, each
                // product added or subtracted by its coefficient's sign, so one input sample
                // enters per enabled clock.
                if (i == 0)
                {
                    if (c == 0)
                    {
                        sb.AppendLine("            Out <= delay[0];");
                    }
                    else
                    {
                        coeffOrMultResName = "prod_" + Math.Abs(c).ToString("0.000000000000000").Replace('.', 'p');
                        sb.AppendLine("            Out <= delay[0]" + (Math.Sign(c) == 1 ? " + " : " - ") +
                            coeffOrMultResName + ";");
                    }
                }
                else if (i == nCoeffs - 1)
                {
                    if (c == 0)
                    {
                        // A zero last coefficient leaves the top register nothing to add, so it is
                        // loaded with zero.
                        sb.AppendLine("            delay[" + (i - 1).ToString() + "] <= 1'b0;");
                    }
                    else
                    {
                        coeffOrMultResName = "prod_" + Math.Abs(c).ToString("0.000000000000000").
                            Replace('.', 'p');
                        sb.AppendLine("            delay[" + (i - 1) + "] <= " + (Math.Sign(c) == 1 ? " + " : " - ") +
                            coeffOrMultResName + ";");
                    }
                }
                else
                {
                    if (c == 0)
                    {
                        // A zero middle coefficient only passes the partial sum down the chain.
                        sb.AppendLine("            delay[" + (i - 1) + "] <= delay[" + i + "];");
                    }
                    else
                    {
                        coeffOrMultResName = "prod_" + Math.Abs(c).ToString("0.000000000000000").
                            Replace('.', 'p');
                        sb.AppendLine("            delay[" + (i - 1) + "] <= delay[" + i + "]" +
                            (Math.Sign(c) == 1 ? " + " : " - ") + coeffOrMultResName + ";");
                    }
                }
                i++;
            }
            sb.AppendLine("        end");
            sb.AppendLine("    end");
            sb.AppendLine();

            // Tail statement section.
            sb.AppendLine("endmodule");
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Builds a slower design that runs all products through one general multiplier, one
        /// distinct coefficient magnitude per clock, and returns through coeffRomContent the ROM
        /// image that the generated ROM module loads by name.
        /// </summary>
        string stepedTransposedFIRGen(double[] coeffs, int dataWidth, string moduleName, out string coeffRomContent)
        {
            int i, j;
            double c;
            List<double> csdFuncList = new List<double>();
            System.Text.StringBuilder scriptVerilog = new System.Text.StringBuilder();
            System.Text.StringBuilder dataFile = new System.Text.StringBuilder();
            string coeffOrMultResName;
            int nChkCoeffs;
            int nSteps;
            byte hexDigs;
            long intData;

            // Generate CSD functions.
            foreach (double coeff in coeffs)
            {
                // Only distinct non-zero magnitudes are kept; their order of first appearance
                // fixes both their ROM addresses and the step in which each product is taken.
                if (coeff != 0)
                {
                    c = Math.Abs(coeff);

                    if (!csdFuncList.Contains(c))
                    {
                        csdFuncList.Add(c);
                    }
                }
            }

            // The number of checked coefficients.
            nChkCoeffs = csdFuncList.Count;

            // The total number of outer loop steps.
            nSteps = (int)Math.Ceiling(Math.Log(nChkCoeffs, 2));

            // Calculation the number of hexadecimal digiart by input data width.
            hexDigs = (byte)((dataWidth + 3) / 4);

            // nSteps, ceil(log2(count)), is the bit width of the step counter and ROM address: 5
            // magnitudes need 3 bits, 4 need 2. hexDigs is W / 4 rounded up, so W = 16 gives 4 hex
            // digits and W = 18 gives 5.
            for (i = 0; i < nChkCoeffs; i++ )
            {
                // Each magnitude is stored as a W-bit value with W - 1 fractional bits and written
                // as an address and value pair for $readmemh; 0.25 at W = 16 becomes 8192, written
                // as "@00000000", a tab and "2000".
                intData = (long)Math.Round(csdFuncList[i] * (1UL << (dataWidth - 1)));
                dataFile.AppendLine("@" + (i).ToString("X8") + "\t" + intData.ToString("X" + hexDigs.ToString()));
            }
            coeffRomContent = dataFile.ToString();

            // =================================================
            // Generate coefficient ROM module.
            scriptVerilog.AppendLine("module " + moduleName + "_CoefficientRom");
            scriptVerilog.AppendLine("(");
            // The ROM's address width equals nSteps, and its data file name is the module name
            // plus ".dat", the same name btnGenCode_Click uses when writing coeffRomContent.
            scriptVerilog.AppendLine("    input [" + (nSteps - 1) + ":0] addr,");
            scriptVerilog.AppendLine("    input clk,");
            scriptVerilog.AppendLine("    output reg [W-1:0] q");
            scriptVerilog.AppendLine(");");
            // This default of 16 is overridden by the #(W) on the instance in the main module.
            scriptVerilog.AppendLine("    parameter W = 16;");
            scriptVerilog.AppendLine("    reg [W-1:0] rom[" + (nChkCoeffs - 1) + ":0];");
            scriptVerilog.AppendLine("    initial");
            scriptVerilog.AppendLine("    begin");
            scriptVerilog.AppendLine("        $readmemh(\"" + moduleName + ".dat\", rom);");
            scriptVerilog.AppendLine("    end");
            scriptVerilog.AppendLine("    always @ (posedge clk)");
            scriptVerilog.AppendLine("    begin");
            scriptVerilog.AppendLine("        q <= rom[addr];");
            scriptVerilog.AppendLine("    end");
            scriptVerilog.AppendLine("endmodule");
            scriptVerilog.AppendLine();

            // =================================================
            // Generate module.

            // Module head statement section.
            scriptVerilog.AppendLine("module " + moduleName);
            // Module port declaration.
            scriptVerilog.AppendLine("(");
            scriptVerilog.AppendLine("    input Clock,");      // Clock
            scriptVerilog.AppendLine("    input AsyncRst,");   // Asynchronous reset
            scriptVerilog.AppendLine("    input signed [W-1:0] In,");  // Input
            scriptVerilog.AppendLine("    input InEn,");   // Fetching current operand.
            scriptVerilog.AppendLine("    output reg signed [W-1:0] Out,");  // Output
            scriptVerilog.AppendLine("    output reg OutValid");   // Output valid
            scriptVerilog.AppendLine(");");
            scriptVerilog.AppendLine();
            scriptVerilog.AppendLine("    parameter W = " + dataWidth + ";");
            scriptVerilog.AppendLine();

            // Control signal variables.
            scriptVerilog.AppendLine("    reg [" + (nSteps - 1) + ":0] curr_step, next_step;");
            scriptVerilog.AppendLine();

            // Multiplication variables.
            scriptVerilog.AppendLine("    wire signed [W-1:0] md = In;");                   // Multiplierand
            // md is In itself, so In has to keep one sample through the whole sequence of steps
            // for all products to refer to that sample.
            scriptVerilog.AppendLine("    wire signed [W-1:0] mr;");                  // Multiplier
            scriptVerilog.AppendLine("    wire signed [2*W-1:0] mpw;");                 // Intermediate multiplication product 
            // mp takes the sign bit and bits 2W-3 down to W-1 of the full product, skipping bit
            // 2W-2; that is the product shifted right by W - 1 to match the ROM's W - 1 fractional
            // bits, and it comes out W bits wide.
            scriptVerilog.AppendLine("    wire signed [W-1:0] mp = {mpw[2*W-1],mpw[2*W-3:W-1]};");  // Multiplication product
            scriptVerilog.AppendLine();

            // Transposed FIR variables.
            scriptVerilog.AppendLine("    reg signed [W-1:0] delay[" + (coeffs.Length - 2) + ":0];");
            // Registers hold every product except the last magnitude's, which is used straight
            // from mp in the final step.
            for (i = 0; i < csdFuncList.Count - 1; i++)
            {
                scriptVerilog.AppendLine("    reg signed [W-1:0] prod_" + csdFuncList[i].ToString("0.000000000000000").Replace('.', 'p') + ";");
            }
            scriptVerilog.AppendLine();

            // Multiplication module.
            scriptVerilog.AppendLine("    //==================== ATTENTION ====================");
            scriptVerilog.AppendLine("    // Pay attention to the way how your synthesizer implement a multiplier.");
            scriptVerilog.AppendLine("    assign mpw = md * mr;");
            scriptVerilog.AppendLine("    //===================================================");
            scriptVerilog.AppendLine();

            // The ROM is addressed with next_step and clocked by Clock, so after each edge its
            // output belongs to the new curr_step: during step k, mr is the k-th magnitude.
            scriptVerilog.AppendLine("    " + moduleName + "_CoefficientRom #(W) coeffRom(next_step, Clock, mr);");
            scriptVerilog.AppendLine();

            // Control logic.
            // Next step
            scriptVerilog.AppendLine("    always@(*)");
            scriptVerilog.AppendLine("    begin");
            scriptVerilog.AppendLine("        if(AsyncRst)");
            scriptVerilog.AppendLine("            next_step = " + nSteps + "'d0;");
            // Step 0 waits for InEn; after that the counter advances by one each clock and returns
            // to 0 after step count - 1.
            scriptVerilog.AppendLine("        else if(curr_step == " + nSteps + "'d0)");
            scriptVerilog.AppendLine("        begin");
            scriptVerilog.AppendLine("            if(InEn)");
            scriptVerilog.AppendLine("                next_step = " + nSteps + "'d1;");
            scriptVerilog.AppendLine("            else");
            scriptVerilog.AppendLine("                next_step = " + nSteps + "'d0;");
            scriptVerilog.AppendLine("        end");
            scriptVerilog.AppendLine("        else if(curr_step == " + nSteps + "'d" + (nChkCoeffs - 1) + ")");
            scriptVerilog.AppendLine("        begin");
            scriptVerilog.AppendLine("            next_step = " + nSteps + "'d0;");
            scriptVerilog.AppendLine("        end");
            scriptVerilog.AppendLine("        else");
            scriptVerilog.AppendLine("        begin");
            scriptVerilog.AppendLine("            next_step = curr_step + " + nSteps + "'d1;");
            scriptVerilog.AppendLine("        end");
            scriptVerilog.AppendLine("    end");
            scriptVerilog.AppendLine();

            // Current step
            scriptVerilog.AppendLine("    always@(posedge Clock or posedge AsyncRst)");
            scriptVerilog.AppendLine("    begin");
            scriptVerilog.AppendLine("        if(AsyncRst)");
            scriptVerilog.AppendLine("            curr_step <= " + nSteps + "'d0;");
            scriptVerilog.AppendLine("        else");
            scriptVerilog.AppendLine("            curr_step <= next_step;");
            scriptVerilog.AppendLine("    end");
            scriptVerilog.AppendLine();

            // Main functional logic.
            scriptVerilog.AppendLine("    always@(posedge Clock or posedge AsyncRst)");
            scriptVerilog.AppendLine("    begin");
            scriptVerilog.AppendLine("        if(AsyncRst)");
            scriptVerilog.AppendLine("        begin");
            // Reset delay registers.
            for (i = 0; i < coeffs.Length - 1; i++)
            {
                scriptVerilog.AppendLine("            delay[" + i + "] <= 1'b0;");
            }
            scriptVerilog.AppendLine("        end");
            scriptVerilog.AppendLine("        else");
            scriptVerilog.AppendLine("        begin");
            scriptVerilog.AppendLine("            case(curr_step)");

            // Development of delayers.
            for (i = 0; i < csdFuncList.Count; i++)
            {
                // The last step applies the whole transposed update in one clock, taking the last
                // magnitude's product from mp and the others from the prod_ registers filled in
                // earlier steps; every earlier step only stores mp into its own register.
                if (i == nChkCoeffs - 1)
                {
                    scriptVerilog.AppendLine("            " + nSteps + "'d" + i + ":");
                    scriptVerilog.AppendLine("            begin");

                    j = 0;
                    foreach (double coeff in coeffs)
                    {
                        if (j == 0)
                        {
                            if (coeff == 0)
                            {
                                scriptVerilog.AppendLine("                Out <= delay[0];");
                            }
                            else
                            {
                                // A coefficient whose magnitude equals the last listed one uses
                                // mp, any other uses its stored register; the sign again picks +
                                // or -.
                                if (Math.Abs(coeff) == csdFuncList[nChkCoeffs - 1])
                                {
                                    coeffOrMultResName = "mp";
                                }
                                else
                                {
                                    coeffOrMultResName = "prod_" + Math.Abs(coeff).ToString("0.000000000000000").Replace('.', 'p');
                                }
                                scriptVerilog.AppendLine("                Out <= delay[0]" + (Math.Sign(coeff) == 1 ? " + " : " - ") +
                                    coeffOrMultResName + ";");
                            }
                        }
                        else if (j == coeffs.Length - 1)
                        {
                            if (coeff == 0)
                            {
                                scriptVerilog.AppendLine("                delay[" + (j - 1).ToString() + "] <= 1'b0;");
                            }
                            else
                            {
                                if (Math.Abs(coeff) == csdFuncList[nChkCoeffs - 1])
                                {
                                    coeffOrMultResName = "mp";
                                }
                                else
                                {
                                    coeffOrMultResName = "prod_" + Math.Abs(coeff).ToString("0.000000000000000").
                                                            Replace('.', 'p');
                                }
                                scriptVerilog.AppendLine("                delay[" + (j - 1) + "] <= " + (Math.Sign(coeff) == 1 ? " + " : " - ") +
                                    coeffOrMultResName + ";");
                            }
                        }
                        else
                        {
                            if (coeff == 0)
                            {
                                scriptVerilog.AppendLine("                delay[" + (j - 1) + "] <= delay[" + j + "];");
                            }
                            else
                            {
                                if (Math.Abs(coeff) == csdFuncList[nChkCoeffs - 1])
                                {
                                    coeffOrMultResName = "mp";
                                }
                                else
                                {
                                    coeffOrMultResName = "prod_" + Math.Abs(coeff).ToString("0.000000000000000").
                                                            Replace('.', 'p');
                                }
                                scriptVerilog.AppendLine("                delay[" + (j - 1) + "] <= delay[" + j + "]" +
                                    (Math.Sign(coeff) == 1 ? " + " : " - ") + coeffOrMultResName + ";");
                            }
                        }
                        j++;
                    }
                    // OutValid rises together with the updated Out and is cleared again in step 0.
                    scriptVerilog.AppendLine("                OutValid <= 1'b1;");
                    scriptVerilog.AppendLine("            end");
                }
                else
                {
                    scriptVerilog.AppendLine("            " + nSteps + "'d" + i + ":");
                    scriptVerilog.AppendLine("            begin");
                    // Step 0 also runs every clock while waiting for InEn, so its product register
                    // keeps being refreshed until the sequence starts.
                    if (i == 0)
                    {
                        scriptVerilog.AppendLine("                OutValid <= 1'b0;");
                    }
                    scriptVerilog.AppendLine("                prod_" + csdFuncList[i].ToString("0.000000000000000").Replace('.', 'p') +
                        " <= mp;");
                    scriptVerilog.AppendLine("            end");
                }
            }
            // Counter values above the last step land here and change nothing.
            scriptVerilog.AppendLine("            default:;");
            scriptVerilog.AppendLine("            endcase");
            scriptVerilog.AppendLine("        end");
            scriptVerilog.AppendLine("    end");

            scriptVerilog.AppendLine();

            // Tail statement section.
            scriptVerilog.AppendLine("endmodule");
            scriptVerilog.AppendLine();

            return scriptVerilog.ToString();
        }

        private void btnGenCode_Click(object sender, EventArgs e)
        {
            int i;
            double val;
            double scl;     // To avoid overflow, after quantisation, coefficents are scaled by this scale.
            // The scale is applied only while the box is ticked; otherwise coefficients are used
            // as typed.
            if (chkCoeffScl.Checked)
            {
                scl = Double.Parse(txtScl.Text);
            }
            else
            {
                scl = 1;
            }
            List<double> coeffs = new List<double>();
            try
            {
                // Blank lines are skipped; every other line must parse and have a magnitude below
                // 1 before scaling, and at least two coefficients are needed because the generated
                // filters use one delay register fewer than taps. Any failure, including a parse
                // error, lands in the single catch.
                foreach (string str in txtCoeff.Lines)
                {
                    if (str.Length > 0)
                    {
                        val = Double.Parse(str);
                        if(Math.Abs(val) < 1.0)
                        {
                            coeffs.Add(val * scl);
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                    }
                }
                if (coeffs.Count < 2)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch
            {
                MessageBox.Show("Invalid coefficient set.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCoeff.Focus();
                return;
            }
            // Finds the first non-zero coefficient; reaching the end means all are zero and
            // generation stops.
            for (i = 0; i < coeffs.Count; i++ )
            {
                if (coeffs[i] != 0.0)
                {
                    break;
                }
            }
            if (i == coeffs.Count)
            {
                MessageBox.Show("None non-zero coefficient found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtCoeff.Focus();
                return;
            }
            
            bool isLP;
            DialogResult dr;
            dr = MessageBox.Show("Chose an implementing method:\n" +
                "\tYES: Instantiate a CSD multiplier for each value of the coefficients.\n\t\t" +
                "(through put one datum per clock, faster, but larger area.)\n" +
                "\tNO:  Instantiate one general multiplier for all coefficients.\n\t\t" +
                "(though put one datum every number of clocks, smaller area, but slow.)",
                "Linear phase structure?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes selects csdFIRGen, one CSD multiplier per distinct magnitude and a result every
            // clock; No selects stepedTransposedFIRGen, one shared multiplier and a result every
            // few clocks; Cancel stops.
            if (DialogResult.Yes == dr)
            {
                isLP = true;
            }
            else if (DialogResult.Cancel == dr)
            {
                return;
            }
            else
            {
                isLP = false;
            }

            System.Text.StringBuilder note = new System.Text.StringBuilder();
            note.AppendLine("// This file was automatically generated by FIRDesigner software whose author is soltario.");
            note.AppendLine("// The file including:");
            // The header describes the current control settings, and the listed coefficients are
            // divided back by scl to show them as they were before scaling.
            note.AppendLine("//   ◆  a " + coeffs.Count + " taps FIR " + (rdoLowPass.Checked ? "low pass" : "high pass") + 
                " filter module based on " + cmbWindow.Text + " window " +
                (cmbWindow.SelectedIndex == (int)FilterWindowTypes.Kaiser ? "(beta=" + numKaiserBeta.Value.ToString("0.000") + ")" : ""));
            note.AppendLine("//         and it's normalized (to half Freq_sample) cut off frequency is " + numWc.Value + ".");
            if (isLP == true)
            {
                note.AppendLine("//   ◆  the CSD multipliers which were invoked by the filter module.");
            }
            if (scl != 1.0)
            {
                note.AppendLine("// In order to avoid overflow induced by passband ripple, " +
                    "coefficients are scaled down by " + scl.ToString("0.00000000") + ".");
            }
            note.AppendLine("// The original coefficients are:");
            foreach (double c in coeffs)
            {
                note.AppendLine("//    " + (c/scl).ToString("0.000000000000000").PadLeft(18));
            }
            note.AppendLine();

            // The suggested name encodes window, tap count, pass type and cutoff with the point as
            // 'd', e.g. FIR_Hamming_65Taps_LP_0d500.
            sfdSave.FileName = "FIR_" + cmbWindow.Text + "_" + coeffs.Count.ToString() +
                                            "Taps_" + (rdoLowPass.Checked ? "LP_" : "HP_") +
                                            numWc.Value.ToString("0.000").Replace('.', 'd');
            if (DialogResult.Cancel == sfdSave.ShowDialog())
            {
                return;
            }
            string modName;
            // Dropping the last two characters removes ".v" and GetFileName then strips the
            // folder, so the module is named after the file: FIR_Hamming_65Taps_LP_0d500.v gives
            // FIR_Hamming_65Taps_LP_0d500.
            modName = sfdSave.FileName.Remove(sfdSave.FileName.Length - 2);
            modName = Path.GetFileName(modName);

            string coeffContent = null;
            // Only the stepped generator fills coeffContent.
            if (isLP)
            {
                note.Append(csdFIRGen(coeffs.ToArray(), (int)numWidth.Value, modName));
            }
            else
            {
                note.Append(stepedTransposedFIRGen(coeffs.ToArray(), (int)numWidth.Value, modName, out coeffContent));
            }
            StreamWriter sr = new StreamWriter(sfdSave.OpenFile());
            sr.Write(note.ToString());
            sr.Close();

            if (!isLP)
            {
                // output data file for coefficient ROM.
                StreamWriter dataFile;
                // The data file takes the .v file's base name plus ".dat", matching the name the
                // generated ROM module passes to $readmemh.
                dataFile = new StreamWriter(sfdSave.FileName.Remove(sfdSave.FileName.Length - 2) + ".dat");
                dataFile.Write(coeffContent);
                dataFile.Close();
            }
        }
        
        /// <summary>
        /// Checks the scale when the box loses focus and returns focus to it until it parses as a
        /// number from 0 to 1 inclusive.
        /// </summary>
        private void txtScl_Leave(object sender, EventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            try
            {
                float val = Single.Parse(txtBox.Text);
                if (val < 0 || val > 1)
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
            catch
            {
                MessageBox.Show("Please enter a value between 0 and 1.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                txtBox.Focus();
            }
        }

        /// <summary>
        /// The scale box is editable only while scaling is ticked.
        /// </summary>
        private void chkCoeffScl_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chkCoeffScl = sender as CheckBox;
            txtScl.Enabled = chkCoeffScl.Checked;
        }
    }
}
