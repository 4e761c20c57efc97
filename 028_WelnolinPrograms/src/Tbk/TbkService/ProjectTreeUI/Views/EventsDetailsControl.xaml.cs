/*
 * Code-behind for the events details view; it only builds the XAML-defined layout in its
 * constructor and holds no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using Welnolin.Base.Tool.ProjectTree.ViewModels;
namespace Welnolin.Programs.Tbk.TbkService.ProjectTreeUI.Views
{
    /// <summary>
    /// Логика взаимодействия для EventsDetailsControl.xaml
    /// </summary>
    public partial class EventsDetailsControl : UserControl
    {
        public EventsDetailsControl()
        {
            InitializeComponent();
        }
    }
}
