// Stand-in for ReCamB.CRecuInc, the third-party COM calculator of crossflow plate heat
// recuperators that CRex drives and that can't be had. It holds only the members CRex uses and
// rates one plate pack with a simple dry epsilon-NTU model; it is not the maker's calculation.
using System;

namespace ReCamB
{
    /// <summary>
    /// Rates a crossflow plate heat recuperator: set the inputs, call <see cref="CalcRecuInc"/>,
    /// then read the OUT* values and <see cref="Cod_Return"/>.
    /// </summary>
    public class CRecuInc
    {
        /// <summary>Licence key; stored as given, never checked.</summary>
        public string Password { get; set; }
        /// <summary>Calculation mode, 0 or 1; the geometry is given, so both rate it.</summary>
        public short ModoCalcolo { get; set; }
        /// <summary>Atmospheric pressure, hPa.</summary>
        public float Patm { get; set; }
        /// <summary>Product series; accepted and ignored.</summary>
        public short Serie { get; set; }
        /// <summary>Temperature range: 0 standard (up to 90 °C), 1 high temperature.</summary>
        public short CodeTempRange { get; set; }
        /// <summary>Plate material; only 1 (aluminium) is known.</summary>
        public short materiale { get; set; }
        /// <summary>Largest pressure drop, Pa, before warning 10.</summary>
        public float DPmax { get; set; }
        /// <summary>Efficiency that <see cref="RendimentoMin"/> applies to: 1 dry efficiency, 2 temperature ratio.</summary>
        public short TipoRendimentoMinimo { get; set; }
        /// <summary>Smallest efficiency, %, before warning 11.</summary>
        public float RendimentoMin { get; set; }
        /// <summary>Flow basis: 0 standard density (1.2 kg/m³), 1 actual density at the inlet.</summary>
        public short TipoPortata { get; set; }
        /// <summary>Fresh (supply) airflow, m³/h.</summary>
        public float PortataAriaRinnovoStd { get; set; }
        /// <summary>Exhaust airflow, m³/h.</summary>
        public float PortataAriaEspulsaStd { get; set; }
        /// <summary>Fresh air inlet temperature, °C.</summary>
        public float TempAriaRinnovoIN { get; set; }
        /// <summary>Exhaust air inlet temperature, °C.</summary>
        public float TempAriaEspulsaIN { get; set; }
        /// <summary>Fresh air inlet relative humidity, %.</summary>
        public float UmidRelRinnovoIN { get; set; }
        /// <summary>Exhaust air inlet relative humidity, %.</summary>
        public float UmidRelEspulsaIN { get; set; }
        /// <summary>Pack height, mm: the side of the square plate and the flow length of both streams.</summary>
        public float AltezzaEsterna { get; set; }
        /// <summary>Pack length (stack length), mm, bypass included.</summary>
        public float LunghezzaEsterna { get; set; }
        /// <summary>Plate pitch, 0.1 mm.</summary>
        public short Passo { get; set; }
        /// <summary>Supplementary sealing; accepted and ignored.</summary>
        public short SigillaturaSuppl { get; set; }
        /// <summary>Bypass type; 1 takes <see cref="LunghezzaByPass"/> off the pack length.</summary>
        public short TipoByPass { get; set; }
        /// <summary>Bypass length, mm.</summary>
        public float LunghezzaByPass { get; set; }
        /// <summary>Option CD; accepted and ignored.</summary>
        public short OpzCD { get; set; }
        /// <summary>Option AZ; accepted and ignored.</summary>
        public short OpzAZ { get; set; }
        /// <summary>Option AR; accepted and ignored.</summary>
        public short OpzAR { get; set; }

        /// <summary>Pressure drop, fresh side, Pa.</summary>
        public float OUTDPrinnovo { get; private set; }
        /// <summary>Face velocity, fresh side, m/s.</summary>
        public float OUTVelocitaRinnovo { get; private set; }
        /// <summary>Supply temperature after the recuperator, °C.</summary>
        public float OUTTempAriaRinnovo { get; private set; }
        /// <summary>Supply relative humidity after the recuperator, %.</summary>
        public float OUTUmidRelRinnovo { get; private set; }
        /// <summary>Recovered heat, kW.</summary>
        public float OUTPotenza { get; private set; }
        /// <summary>Pressure drop, exhaust side, Pa.</summary>
        public float OUTDPespulsa { get; private set; }
        /// <summary>Face velocity, exhaust side, m/s.</summary>
        public float OUTVelocitaEspulsa { get; private set; }
        /// <summary>Exhaust temperature after the recuperator, °C.</summary>
        public float OUTTempAriaEspulsa { get; private set; }
        /// <summary>Exhaust relative humidity after the recuperator, % (100 at most).</summary>
        public float OUTUmidRelEspulsa { get; private set; }
        /// <summary>Dry temperature ratio of the supply side (EN 308), %.</summary>
        public float OUTDryRappTemp { get; private set; }
        /// <summary>Dry efficiency Q/Qmax, %.</summary>
        public float OUTDryEta { get; private set; }
        /// <summary>0 success; 1 invalid value, 2 unknown option code (OUT* all 0); warnings with valid outputs: 10 pressure drop above DPmax, 11 efficiency below RendimentoMin.</summary>
        public short Cod_Return { get; private set; }

        const double Thickness = 0.15e-3, KAluminium = 200;

        /// <summary>
        /// Computes the OUT* values and <see cref="Cod_Return"/> from the inputs. It never throws.
        /// </summary>
        public void CalcRecuInc()
        {
            OUTDPrinnovo = OUTVelocitaRinnovo = OUTTempAriaRinnovo = OUTUmidRelRinnovo = OUTPotenza = OUTDPespulsa = OUTVelocitaEspulsa = OUTTempAriaEspulsa = OUTUmidRelEspulsa = OUTDryRappTemp = OUTDryEta = 0;
            double tMax = CodeTempRange == 0 ? 90 : 200;
            if (ModoCalcolo < 0 || ModoCalcolo > 1 || materiale != 1 || TipoPortata < 0 || TipoPortata > 1 || CodeTempRange < 0 || CodeTempRange > 1)
            {
                Cod_Return = 2;
                return;
            }
            double bypass = TipoByPass == 1 ? LunghezzaByPass : 0;
            if (!In(PortataAriaRinnovoStd, 10, 200000) || !In(PortataAriaEspulsaStd, 10, 200000) || !In(TempAriaRinnovoIN, -40, tMax) || !In(TempAriaEspulsaIN, -40, tMax)
                || !In(UmidRelRinnovoIN, 0, 100) || !In(UmidRelEspulsaIN, 0, 100) || !In(Patm, 500, 1100) || !In(AltezzaEsterna, 100, 3000)
                || !In(LunghezzaEsterna, 100, 6000) || !In(Passo, 15, 150) || !(bypass >= 0 && bypass < LunghezzaEsterna - 100))
            {
                Cod_Return = 1;
                return;
            }

            double p = Patm * 100, a = AltezzaEsterna / 1000, lc = (LunghezzaEsterna - bypass) / 1000, pitch = Passo / 1e4;
            double gap = pitch - Thickness, dh = 2 * gap, channels = Math.Floor(lc / pitch);
            AirStream fresh = new AirStream(PortataAriaRinnovoStd, TempAriaRinnovoIN, UmidRelRinnovoIN, p, TipoPortata, a, lc, channels / 2 * a * gap, dh);
            AirStream exhaust = new AirStream(PortataAriaEspulsaStd, TempAriaEspulsaIN, UmidRelEspulsaIN, p, TipoPortata, a, lc, channels / 2 * a * gap, dh);

            double ua = channels * a * a / (1 / fresh.H + Thickness / KAluminium + 1 / exhaust.H);
            double cMin = Math.Min(fresh.C, exhaust.C), cr = cMin / Math.Max(fresh.C, exhaust.C), ntu = ua / cMin;
            double eps = 1 - Math.Exp(Math.Pow(ntu, 0.22) / cr * (Math.Exp(-cr * Math.Pow(ntu, 0.78)) - 1));
            double q = eps * cMin * (TempAriaEspulsaIN - TempAriaRinnovoIN);
            double tFresh = TempAriaRinnovoIN + q / fresh.C, tExhaust = TempAriaEspulsaIN - q / exhaust.C;

            OUTDPrinnovo = Round2(fresh.Dp);
            OUTVelocitaRinnovo = Round2(fresh.FaceVelocity);
            OUTTempAriaRinnovo = Round2(tFresh);
            OUTUmidRelRinnovo = Round2(fresh.RelativeHumidity(tFresh, p));
            OUTPotenza = Round2(Math.Abs(q) / 1000);
            OUTDPespulsa = Round2(exhaust.Dp);
            OUTVelocitaEspulsa = Round2(exhaust.FaceVelocity);
            OUTTempAriaEspulsa = Round2(tExhaust);
            OUTUmidRelEspulsa = Round2(exhaust.RelativeHumidity(tExhaust, p));
            OUTDryEta = Round2(100 * eps);
            OUTDryRappTemp = Round2(100 * eps * cMin / fresh.C);
            double efficiency = TipoRendimentoMinimo == 1 ? OUTDryEta : TipoRendimentoMinimo == 2 ? OUTDryRappTemp : double.NaN;
            Cod_Return = (short)(Math.Max(fresh.Dp, exhaust.Dp) > DPmax ? 10 : efficiency < RendimentoMin ? 11 : 0);
        }

        static bool In(double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        static float Round2(double value)
        {
            return (float)Math.Round(value, 2);
        }

        /// <summary>Saturation pressure, Pa, by the Magnus formula over water, or over ice below 0 °C.</summary>
        static double Saturation(double t)
        {
            return t >= 0 ? 611.2 * Math.Exp(17.62 * t / (243.12 + t)) : 611.2 * Math.Exp(22.46 * t / (272.62 + t));
        }

        /// <summary>One air stream through its half of the channels: heat capacity rate, film coefficient and pressure drop.</summary>
        class AirStream
        {
            public double X, C, H, Dp, FaceVelocity;

            public AirStream(double flow, double t, double rh, double p, short flowBasis, double a, double lc, double freeArea, double dh)
            {
                double ps = Saturation(t);
                X = 0.622 * rh / 100 * ps / (p - rh / 100 * ps);
                double rho = p / (287.05 * (t + 273.15));
                double mass = (flowBasis == 0 ? 1.2 : rho) * flow / 3600;
                double cp = 1006 + 1860 * X;
                C = mass * cp;
                double mu = 1.716e-5 * Math.Pow((t + 273.15) / 273.15, 1.5) * (273.15 + 110.4) / (t + 273.15 + 110.4);
                double k = 0.0241 + 7.7e-5 * t, pr = mu * cp / k;
                double v = mass / (rho * freeArea), re = rho * v * dh / mu, gz = dh / a * re * pr;
                double nu = re < 2300 ? 7.54 + 0.03 * gz / (1 + 0.016 * Math.Pow(gz, 2.0 / 3)) : 0.023 * Math.Pow(re, 0.8) * Math.Pow(pr, 0.4);
                double f = re < 2300 ? 96 / re : 0.316 * Math.Pow(re, -0.25);
                H = nu * k / dh;
                Dp = (f * a / dh + 1.0) * rho * v * v / 2;
                FaceVelocity = mass / (rho * a * lc);
            }

            /// <summary>Relative humidity, %, of this stream's moisture at temperature t, 100 at most.</summary>
            public double RelativeHumidity(double t, double p)
            {
                return Math.Min(100, X * p / ((0.622 + X) * Saturation(t)) * 100);
            }
        }
    }
}
