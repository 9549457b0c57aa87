//*******************************************************************************************************************
//Stand-in für SkinSoft VisualStyler (kommerzielle Skin-Bibliothek, aus keiner Paketquelle zu haben):
//nur die Member, die MainWindow.InitializeComponent aufruft. Er zeichnet nichts, die Fenster behalten ihr Aussehen.
//*******************************************************************************************************************
using System.ComponentModel;
using System.Reflection;

namespace SkinSoft.VisualStyler.Licensing
{
    public class VisualStylerLicense
    {
    }
}

namespace SkinSoft.VisualStyler
{
    public class VisualStyler : Component, ISupportInitialize
    {
        public VisualStyler(IContainer container)
        {
            container.Add(this);
        }

        public Licensing.VisualStylerLicense License { get; set; }

        public bool UseSystemFonts { get; set; }

        public void LoadVisualStyle(Assembly assembly, string name)
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
