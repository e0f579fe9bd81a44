using DE.Velmerix.UniConf.Base.Model;

namespace DE.Velmerix.UniConf.Gui.View.Proj
{
    /// <summary>
    /// Baum-Element für eine Projekt-Zusammenfassung
    /// </summary>
    public class VProjectSummary : TreeElement
    {
        /// <summary>
        /// Model-Daten
        /// </summary>
        private ProjectSummary projectSummary;

        /// <summary>
        /// Erzeugt eine Instanz für ein Summen-Element
        /// </summary>
        /// <param name="projectSummary">Model-Daten</param>
        public VProjectSummary(ProjectSummary projectSummary) : base(null)
        {
            // Init is not called here, so the icon is set only after the first Update.
            this.projectSummary = projectSummary;
        }

        /// <summary>
        /// Initialisiert das Summen-Element
        /// </summary>
        private void Init(bool first)
        {
            // The first parameter is unused; every call only sets the icon.
            tNode.ImageIndex = tNode.SelectedImageIndex = 1;
        }

        /// <summary>
        /// Aktualisiert das Element<br />
        /// <br />
        /// Reinitialisiert das Element
        /// </summary>
        override public void Update()
        {
            base.Update();
            this.Init(false);
        }
    }
}
