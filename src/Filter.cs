using System;

namespace FIRDesigner
{
	/// <summary>
	/// The weighting windows that FilterFIR can apply, in the order of the window list.
	/// </summary>
	public enum FilterWindowTypes
	{
		/// <summary>
		/// frmMain casts the combo box index straight to this type, so the order of these names
		/// must match the window list.
		/// </summary>
		Rectangular,
		Bartlett,
		Hanning,
		Hamming,
		Blackman,
		Kaiser
	}

	/// <summary>
	/// The symmetric FIR lowpass or high pass filter class.
	/// </summary>
	public class FilterFIR
	{
		#region Member Variables

		/// <summary>
		/// The pulse response of the filter.
		/// </summary>
		private double[]      pulseResp;
		/// <summary>
		/// The delay vector to apply the convolution;
		/// </summary>
		private double[]    delay;
		/// <summary>
		/// The number of the taps of the filter.
		/// </summary>
		private int    taps;

		#endregion


		#region Properities

		/// <summary>
		/// Returns the taps of the filter
		/// </summary>
		public int Taps
		{
			get {return taps;}
		}

		/// <summary>
		/// Gets and sets the pulse response of the filter.
		/// </summary>
		public double this[int index]
		{
			get
			{
				return pulseResp[index];
			}
			set 
			{
				// A written value takes effect in Filter and FreqResp at once, and the next Reset
				// overwrites it.
				pulseResp[index] = value;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Filter the new input through with the current state of the filter and update the state.
		/// </summary>
		/// <param name="dataIn"></param>
		/// <returns></returns>
		public double Filter(double dataIn)
		{
			int ii;
			double sum=0;

			// The delay line shifts left while summing, so delay[0] holds the oldest sample and
			// multiplies pulseResp[taps-1]. The shift has to happen before the product is taken.
			for (ii=0; ii<taps-1; ii++)
			{
				delay[ii]=delay[ii+1]; 
				sum += delay[ii]*pulseResp[taps-1-ii];
			}	

			// After the loop ii is taps-1, so the newest sample lands at the end and meets
			// pulseResp[0].
			delay[ii]=dataIn;
			return sum+delay[ii]*pulseResp[0];
		}
		/// <summary>
		/// Obtain the normalized frequenc response its magnitiude and phase.
		/// </summary>
		/// <param name="normalizedFreq">The normalized frequency which falls
		/// into (0.0, 1.0)</param>
		/// <param name="magResp">The magnitude of the frequency response
		/// at this specific normalized frequency.</param>
		/// <param name="phaseResp">The phase of the frequency response 
		/// at this specific normalized frequency.</param>
		/// <returns></returns>
		public double FreqResp(double normalizedFreq, out double magResp, out double phaseResp)
		{
			int ii;
			double re=0.0, rs=0.0;
			
			// A normalizedFreq of 1.0 is half the sample rate and steps the phase by pi per tap;
			// 0.5 steps it by pi/2.
			for (ii=0; ii<taps; ii++)
			{
				re += pulseResp[ii]*Math.Cos(normalizedFreq*Math.PI*ii);
				rs += pulseResp[ii]*Math.Sin(normalizedFreq*Math.PI*ii);
			}

			magResp = Math.Sqrt(re*re+rs*rs);
			// The sum is re - j*rs, so the phase is taken from -rs.
			phaseResp = Math.Atan2(-rs, re);
			
			// Returns 10*log10(|H|^2), which is the gain in dB. A response of exactly zero gives
			// negative infinity.
			return 10*Math.Log10(re*re+rs*rs);
		}



		/// <summary>
		/// A sub routine to compute the modified first order zero Bessel function.
		/// </summary>
		/// <param name="x">Input number.</param>
		/// <returns>The value of the modified Bessel function at x.</returns>
		private double besselI0(double x)
		{
			int i;

			double u=0.0, x2=0.0;

			x2 = x/2;

			double num, den; 

			num=den=1.0;

			const int iZero = 48;
			const double ddZero = 1e-24;
			double d;

			for (i=1; i<=iZero; i++)
			{
				// num holds (x/2)^i / i!, so den sums the squared series terms, starting from 1.
				num= num*(x2/i);
				d=num*num;
				den +=d;

				// u takes the running sum on every pass where the newest term is below 1e-24 of
				// that sum.
				if (den*ddZero > d)
				{
					u=den;
				}
			}

			return u;
		}

		#endregion


		#region Constructors
		/// <summary>
		/// Generate an FIR lowpass or high pass filter with a given window type 
		/// (default kaiser beta value 5.44), numTaps, and a normalized cutoff frequency.
		/// </summary>
		/// <param name="isLowPass">if  true, a lowpass filter is designed. Otherwise a highpass
		/// filter is designed.</param>
		/// <param name="windowType">windowType specifies one of the windows.</param> 
		/// <param name="numTaps">numTaps specifies the number of taps.</param>
		/// <param name="normalizedCutoffFreq">normalizedCutoffFreq specifies the cutoff frequency.</param>
		public FilterFIR(bool isLowPass, FilterWindowTypes windowType, int numTaps, double normalizedCutoffFreq)
		{
            // 5.44 is the Kaiser beta used when none is given. The other windows ignore it.
            Reset(isLowPass, windowType, 5.44, numTaps, normalizedCutoffFreq);
		}
		/// <summary>
		/// Generate an FIR lowpass or high pass filter with a given window type, 
		/// customized kaiser beta value, numTaps, and 
		/// a normalized cutoff frequency.
		/// </summary>
		/// <param name="isLowPass">if  true, a lowpass filter is designed. Otherwise a highpass
		/// filter is designed.</param>
		/// <param name="windowType">windowType specifies one of the windows.</param> 
		/// <param name="kaiserBeta">The customized kaiser beta value.</param>
		/// <param name="numTaps">numTaps specifies the number of taps.</param>
		/// <param name="normalizedCutoffFreq">normalizedCutoffFreq specifies the cutoff frequency.</param>
		public FilterFIR(bool isLowPass, FilterWindowTypes windowType, double kaiserBeta, int numTaps, double normalizedCutoffFreq)
		{
			Reset(isLowPass, windowType, kaiserBeta, numTaps, normalizedCutoffFreq);
		}


		/// <summary>
		/// Reset the filter with a new specific parameters.
		/// </summary>
		/// <param name="isLowPass"></param>
		/// <param name="windowType"></param>
		/// <param name="numTaps"></param>
		/// <param name="normalizedCutoffFreq"></param>
		public void Reset(bool isLowPass, FilterWindowTypes windowType,  int numTaps, double normalizedCutoffFreq)
		{
            Reset(isLowPass, windowType, 5.44, numTaps, normalizedCutoffFreq);
		}

		/// <summary>
		/// Reset the filter with a new beta value of the kaiser window.
		/// </summary>
		/// <param name="isLowPass"></param>
		/// <param name="windowType"></param>
		/// <param name="kaiserBeta"></param>
		/// <param name="numTaps"></param>
		/// <param name="normalizedCutoffFreq"></param>
		public void Reset(bool isLowPass, FilterWindowTypes windowType, 
			double kaiserBeta, int numTaps, double normalizedCutoffFreq)
		{
			// parameter checks;
			if (normalizedCutoffFreq <= 0.0 || normalizedCutoffFreq >= 1.0)
			{
				throw new ArgumentOutOfRangeException(
					"normalizedCutoffFreq", normalizedCutoffFreq,
					"normalizedCutoffFreq should fall into (0.0, 1.0)");
			}
			
			// Fresh arrays start at zero, so Reset also clears the filter history.
			pulseResp = new double[numTaps];
			delay = new double[numTaps];

			int ii;
			double[] buff = new double[numTaps];
			double[] window = new double[numTaps];
			taps = numTaps;
			// center of the symmetric filter.
			double numTapsCenter = (numTaps-1)/2.0;
			
			// initalize the taps buffer
			double range, constant;
			// A highpass with an even tap count has no center tap, so the pi/2 offset turns the
			// sine into a cosine and buff[ii] becomes -cos(pi*range*fc)/(pi*range). All other
			// cases use the plain sine.
			if (isLowPass || (numTaps%2 == 1))
			{
				constant=0.0;
			}
			else
			{
				constant=Math.PI/2;
			}

			for (ii=0; ii<numTaps; ii++)
			{
				// For odd numTaps the center is a whole number (11 taps give 5.0), so exactly one
				// tap matches here. For even numTaps it is a half (10 taps give 4.5), so this
				// branch never runs.
				if (ii == numTapsCenter)
				{
					if (isLowPass)
					{
						buff[ii] = normalizedCutoffFreq ;
					}
					else
					{
						// The highpass center tap is 1 minus the lowpass center value, matching
						// the negated side taps below.
						buff[ii] = 1.0-normalizedCutoffFreq;
					}
				}
				else
				{
					range = ii-numTapsCenter;
					if (isLowPass)
					{
						buff[ii] = Math.Sin(constant+Math.PI*range*normalizedCutoffFreq)/(Math.PI*range);
					}
					else
					{
						buff[ii] = -Math.Sin(constant+Math.PI*range*normalizedCutoffFreq)/(Math.PI*range);
					}
				}

			}


			// initialize the weighting window
			switch(windowType)
			{
				case FilterWindowTypes.Rectangular:
					for (ii=0; ii<numTaps; ii++)
						window[ii] = 1.0;
					break;

				case FilterWindowTypes.Bartlett:
					for (ii=0; ii<numTaps; ii++)
					{
						// Triangle that peaks at 1 in the center; 5 taps give 0, 0.5, 1, 0.5, 0.
						if (ii >= numTapsCenter)
							window[ii] = 2-2.0 *ii/(numTaps-1);
						else
							window[ii] = 2.0*ii/(numTaps-1);
					}
					break;

				case FilterWindowTypes.Hanning:
					for (ii=0; ii<numTaps; ii++)
						window[ii] = 0.5*(1-Math.Cos(2*Math.PI*ii/(numTaps-1)));
					break;

				case FilterWindowTypes.Hamming:
					for (ii=0; ii<numTaps; ii++)
					{
						// The ends stay at 0.08, while Hanning reaches 0.
						window[ii] = 0.54-0.46*Math.Cos(2*Math.PI*ii/(numTaps-1));
					}
					break;

				case FilterWindowTypes.Blackman:
					for (ii=0; ii<numTaps; ii++)
					{
						// The ends come out as 0.42 - 0.50 + 0.08 = 0.
						window[ii] = 0.42 -0.50*Math.Cos(2*Math.PI*ii/(numTaps-1))
							+0.08*Math.Cos(4*Math.PI*ii/(numTaps-1));
					}	
					break;

				case FilterWindowTypes.Kaiser:
					// Dividing by this value makes the window 1 at the center. The argument runs
					// from 0 at both ends to kaiserBeta at the middle.
					double divisor = besselI0(kaiserBeta);
					double besselArg;
					for (ii=0; ii<numTaps; ii++)
					{
						besselArg = kaiserBeta * Math.Sqrt(1.0 - 
							Math.Pow(1.0-(2.0*ii/(numTaps-1)), 2.0));
						window[ii] = besselI0(besselArg)/divisor;
					}
					break;

				default:
					// Only an integer cast to FilterWindowTypes outside the listed values reaches
					// this point.
					throw new ArgumentNullException("windowType",
						"the FilterWindowType: "+windowType.ToString()
						+"has not be implemented so far.");
			}
			
			for (ii=0; ii<numTaps; ii++)
			{
				pulseResp[ii] = buff[ii] * window[ii]; 
			}
		}

		#endregion 


	}
}
