/*
 * Reads two semicolon-separated command-line arguments into the input properties of a
 * ReCamB.CRecuInc object and calls CalcRecuInc. It then prints eleven OUT values plus Cod_Return
 * as one line of semicolon-terminated fields. All other inputs are fixed constants. Numbers are
 * parsed and printed with the current culture. A failure inside the try goes to standard error
 * with exit code 1; the working directory is then set to the assembly folder, and the line is
 * printed either way.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.IO;
using System.Text;

namespace CRex
{
    internal class CRexProgram
    {
        /// <summary>
        /// Folder of the executing assembly, from its Location path.
        /// </summary>
        internal static string CurrentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        [STAThread]
        static void Main(string[] args)
        {
            // Fields of args[0] by index: 0 ModoCalcolo, 1 Serie, 2 AltezzaEsterna, 3
            // LunghezzaEsterna, 4 Passo, 5 TipoByPass, 6 LunghezzaByPass, 7 OpzAZ, 8
            // SigillaturaSuppl. Both splits sit outside the try, so a missing argument throws
            // unhandled here instead of taking the exit-code-1 path.
            string[] DatiCliente1 = args[0].Split(';');
            // Six fields fill PortataAriaRinnovoStd through UmidRelEspulsaIN, in the order listed
            // below.
            string[] DatiCliente2 = args[1].Split(';');

            StringBuilder OutPutString = new StringBuilder();

            // If parsing or the calculation throws, the printed line holds only what was appended
            // before the failure, usually nothing; the error goes to standard error and the exit code is 1.
            try
            {
                // Field 6 is parsed only when field 5 is 1; otherwise LunghezzaByPass is 0 and
                // field 6 may hold anything. OpzAR is the inverse flag of field 7: "1" gives OpzAZ
                // 1 and OpzAR 0, while "0" gives OpzAZ 0 and OpzAR 1.
                ReCamB.CRecuInc l_recu = new ReCamB.CRecuInc
                {
                    Password = "YOUR_PASSWORD",
                    ModoCalcolo = short.Parse(DatiCliente1[0]),
                    Patm = 1013,
                    Serie = short.Parse(DatiCliente1[1]),
                    CodeTempRange = 0,
                    materiale = 1,
                    DPmax = 100,
                    TipoRendimentoMinimo = 2,
                    RendimentoMin = 30,
                    TipoPortata = 0,
                    PortataAriaRinnovoStd = float.Parse(DatiCliente2[0]),
                    PortataAriaEspulsaStd = float.Parse(DatiCliente2[1]),
                    TempAriaRinnovoIN = float.Parse(DatiCliente2[2]),
                    TempAriaEspulsaIN = float.Parse(DatiCliente2[3]),
                    UmidRelRinnovoIN = float.Parse(DatiCliente2[4]),
                    UmidRelEspulsaIN = float.Parse(DatiCliente2[5]),
                    AltezzaEsterna = float.Parse(DatiCliente1[2]),
                    LunghezzaEsterna = float.Parse(DatiCliente1[3]),
                    Passo = short.Parse(DatiCliente1[4]),
                    SigillaturaSuppl = short.Parse(DatiCliente1[8]),
                    TipoByPass = short.Parse(DatiCliente1[5]),
                    LunghezzaByPass = ((short.Parse(DatiCliente1[5])) == 1) ? float.Parse(DatiCliente1[6]) : 0,
                    OpzCD = 1,
                    OpzAZ = short.Parse(DatiCliente1[7]),
                    OpzAR = (short)((int.Parse(DatiCliente1[7]) == 1) ? 0 : 1)
                };

                // The OUT properties appended below are read only after this call has run on the
                // inputs set above.
                l_recu.CalcRecuInc();

                // Each value is followed by ';', so the line ends with a trailing separator. Under
                // a comma-decimal culture such as it-IT, 12.5 prints as 12,5, which does not clash
                // with ';'.
                OutPutString.Append(l_recu.OUTDPrinnovo.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTVelocitaRinnovo.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTTempAriaRinnovo.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTUmidRelRinnovo.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTPotenza.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTDPespulsa.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTVelocitaEspulsa.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTTempAriaEspulsa.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTUmidRelEspulsa.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTDryRappTemp.ToString(CultureInfo.CurrentCulture)).Append(";");
                OutPutString.Append(l_recu.OUTDryEta.ToString(CultureInfo.CurrentCulture)).Append(";");
                // Cod_Return goes through the plain Append overload, without the explicit culture
                // argument.
                OutPutString.Append(l_recu.Cod_Return).Append(";");

            }
            catch (Exception ex)
            {
                // A null InnerException adds nothing to the string, leaving the message followed
                // by "; ".
                string err = ex.Message + "; " + ex.InnerException;
                Console.Error.WriteLine(err);
                Environment.ExitCode = 1;
            }
            finally
            {
                // Runs on both success and failure, before the output line is printed.
                Directory.SetCurrentDirectory(CurrentPath);
            }

            // Printed even after a failure, so callers get an empty or partial line and must check
            // the exit code.
            Console.WriteLine(OutPutString.ToString());
        }
    }
}
