/*
 * Code-behind for the archive details view; its constructor only loads the XAML-defined layout
 * through InitializeComponent, and no other logic lives here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Welnolin.Base.Tool.ProjectTree.ViewModels;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
namespace Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views
{
    /// <summary>
    /// Логика взаимодействия для ArchiveDetailsControl.xaml
    /// </summary>
    public partial class ArchiveDetailsControl : UserControl
    {
        public ArchiveDetailsControl()
        {
            InitializeComponent();
        }
    }
}
