/*
 * Settings dialog for the add-in. The constructor copies the given ConfigurationAddIn into the
 * checkbox and the trace-level list. The OK handler writes the choices back into that same object
 * and saves it to the settings file. Cancel has no handler, so neither the object nor the file
 * changes.
 */
using System;
using System.Windows.Forms;
using MetaVideoEditorEvolved.Helper;

namespace ReaderXBMC
{
    /// <summary>
    /// Boite de dialogue des options de l'add-in
    /// </summary>
    public partial class Option : Form
    {
        /// <summary>
        /// The caller's object, which OK updates in place.
        /// </summary>
        private ConfigurationAddIn configurationAddIn;

        #region Constructor

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="configurationAddIn">Les paramètres de l'add-in</param>
        public Option(ConfigurationAddIn configurationAddIn)
        {
            this.InitializeComponent();

            this.configurationAddIn = configurationAddIn;
            this.checkBoxUseExtraFanArt.Checked = configurationAddIn.UseExtraFanArt;
            // The choices are the names of TracerLevel members; a saved TraceLevel that is not one
            // of them leaves nothing selected.
            this.comboBoxTraceLevel.Items.AddRange(Enum.GetNames(typeof(TracerLevel)));
            this.comboBoxTraceLevel.SelectedItem = configurationAddIn.TraceLevel;
        }

        #endregion

        #region Private Methods

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            this.configurationAddIn.UseExtraFanArt = this.checkBoxUseExtraFanArt.Checked;
            // If nothing is selected, SelectedItem is null and TraceLevel is saved as null.
            this.configurationAddIn.TraceLevel = (string)this.comboBoxTraceLevel.SelectedItem;

            ConfigurationManager.Serialize(this.configurationAddIn);
        }

        #endregion
    }
}
