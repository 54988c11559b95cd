// Stand-in for the TM library (TM.Tools): console log, plain ini file, number parsing.
using System;
using System.Collections.Generic;
using System.IO;

namespace TM.Tools
{
    public static class TM_Log
    {
        public enum ETipoLog
        {
            Info,
            Errore
        }

        public static void Log(string testo)
        {
            Log(testo, ETipoLog.Info, "");
        }

        public static void Log(string testo, ETipoLog tipo, string categoria)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} {3}", DateTime.Now, tipo, categoria, testo);
        }

        public static void traceException(Exception ex)
        {
            Log(ex.ToString(), ETipoLog.Errore, "EXCEPTION");
        }
    }

    public static class TM_Util
    {
        public static int toInt(string testo)
        {
            return toInt(testo, 0);
        }

        public static int toInt(string testo, int predefinito)
        {
            int valore;
            return int.TryParse(testo == null ? "" : testo.Trim(), out valore) ? valore : predefinito;
        }
    }

    /// <summary>
    /// A plain ini file: [section] lines, key=value lines, names compared without case. A bare file
    /// name is taken from the exe's folder.
    /// </summary>
    public class TM_IniFile
    {
        private string percorso;

        public TM_IniFile(string percorso)
        {
            this.percorso = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, percorso);
        }

        private List<string> righe()
        {
            return File.Exists(percorso) ? new List<string>(File.ReadAllLines(percorso)) : new List<string>();
        }

        private static string sezioneDi(string riga)
        {
            string r = riga.Trim();
            return r.StartsWith("[") && r.EndsWith("]") ? r.Substring(1, r.Length - 2).Trim() : null;
        }

        /// <summary>
        /// Index of the key's line in the section, or -1; fine is where a new key of the section
        /// goes (-1 when the section is missing).
        /// </summary>
        private static int trova(List<string> righe, string sezione, string chiave, out int fine)
        {
            bool dentro = false;
            fine = -1;
            for (int i = 0; i < righe.Count; i++)
            {
                string s = sezioneDi(righe[i]);
                if (s != null)
                {
                    dentro = string.Equals(s, sezione, StringComparison.OrdinalIgnoreCase);
                    if (dentro)
                        fine = i + 1;
                    continue;
                }
                if (!dentro)
                    continue;
                if (righe[i].Trim().Length > 0)
                    fine = i + 1;
                int uguale = righe[i].IndexOf('=');
                if (uguale > 0 && string.Equals(righe[i].Substring(0, uguale).Trim(), chiave, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string Read(string sezione, string chiave, string predefinito)
        {
            return Read(sezione, chiave, predefinito, false);
        }

        /// <summary>
        /// With scriviPredefinito a missing key is written into the file with the default value.
        /// </summary>
        public string Read(string sezione, string chiave, string predefinito, bool scriviPredefinito)
        {
            List<string> r = righe();
            int fine;
            int i = trova(r, sezione, chiave, out fine);
            if (i >= 0)
                return r[i].Substring(r[i].IndexOf('=') + 1).Trim();
            if (scriviPredefinito)
                Write(sezione, chiave, predefinito);
            return predefinito;
        }

        public void Write(string sezione, string chiave, string valore)
        {
            List<string> r = righe();
            int fine;
            int i = trova(r, sezione, chiave, out fine);
            string riga = chiave + "=" + valore;
            if (i >= 0)
                r[i] = riga;
            else if (fine >= 0)
                r.Insert(fine, riga);
            else
            {
                r.Add("[" + sezione + "]");
                r.Add(riga);
            }
            File.WriteAllLines(percorso, r.ToArray());
        }
    }
}
