// Stand-in for the MetaVideoEditorEvolved host: its tracer, which appends the messages that reach its level to a log file.
using System;
using System.IO;

namespace MetaVideoEditorEvolved.Helper
{
    public enum TracerLevel
    {
        Information,
        Error
    }

    public class Tracer
    {
        private static readonly Tracer tracerInstance = new Tracer();

        public static Tracer TracerInstance
        {
            get { return tracerInstance; }
        }

        public TracerLevel Level { get; set; }

        /// <summary>
        /// Nom du fichier de log, sans extension, écrit dans le dossier du programme
        /// </summary>
        public string FileName { get; set; }

        public void TraceInformation(string message)
        {
            this.Trace(TracerLevel.Information, message);
        }

        /// <summary>
        /// Trace une erreur avec le type et le message de son exception (sa pile n'est pas écrite : sous Mono, qui n'a pas
        /// System.AddIn, l'écrire lit l'attribut [AddIn] de l'add-in et échoue)
        /// </summary>
        public void TraceError(string message, Exception exception)
        {
            this.Trace(TracerLevel.Error, string.Format("{0} ({1}: {2})", message, exception.GetType().FullName, exception.Message));
        }

        private void Trace(TracerLevel level, string message)
        {
            if (level >= this.Level)
            {
                string logFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.FileName + ".log");
                File.AppendAllText(logFileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
