using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;
using Welnolin.Base.Tool.ProjectTree.Models;

namespace Welnolin.Base.Tool.ProjectTree.ViewModels
{
    /// <summary>
    /// The project's task tree and the details of the group chosen in it: parameters, archives
    /// or events, each on its tab.
    /// </summary>
    public class ProjectTreeViewModel
    {
        private readonly IProject _project;
        private readonly IProjectManager _projectManager;
        private readonly ParamGroupProjectTreeModel _model;
        private TreeView _treeView;

        public ProjectTreeViewModel(IProject project, DeviceContext.DeviceContext deviceContext, IProjectManager projectManager)
        {
            _project = project;
            _projectManager = projectManager;
            _model = new ParamGroupProjectTreeModel(project);
            ParamsDetailsViewModel = new ParamsDetailsViewModel(_model, deviceContext);
        }

        public ParamsDetailsViewModel ParamsDetailsViewModel { get; }

        public CollectionView ParamsCollectionView { get; set; }

        public TabControl Tabs { get; set; }
        public TabItem ArchiveTab { get; set; }
        public TabItem ParametersTab { get; set; }
        public TabItem EventsTab { get; set; }

        public IProject GetProject()
        {
            return _project;
        }

        /// <summary>
        /// Fills the tree with the groups whose access the project's filter allows, and shows the
        /// chosen group.
        /// </summary>
        public void SetupFilter(TreeView treeView)
        {
            if (_treeView != treeView)
            {
                _treeView = treeView;
                treeView.SelectedItemChanged += (sender, e) => SelectParamGroup((e.NewValue as TreeViewItem)?.Tag as IParamGroup);
            }
            treeView.Items.Clear();
            foreach (IParamGroup paramGroup in _project.ParamGroups)
            {
                TreeViewItem item = CreateItem(paramGroup);
                foreach (IParamGroup childGroup in paramGroup.ParamGroups)
                {
                    item.Items.Add(CreateItem(childGroup));
                }
                if (item.Items.Count > 0 || paramGroup.Parameters.Any(ParamsDetailsViewModel.ParamsFilter))
                {
                    treeView.Items.Add(item);
                }
            }
        }

        private static TreeViewItem CreateItem(IParamGroup paramGroup)
        {
            return new TreeViewItem { Header = paramGroup.Name, Tag = paramGroup };
        }

        private void SelectParamGroup(IParamGroup paramGroup)
        {
            if (paramGroup == null)
            {
                return;
            }
            _model.SelectParamGroup(paramGroup);
            if (Tabs != null)
            {
                Tabs.SelectedItem = paramGroup.GroupType == GroupType.EVENTS ? EventsTab
                    : paramGroup.IsArchive || paramGroup.IsGroupOfArchives ? ArchiveTab : ParametersTab;
            }
            ParamsDetailsViewModel.Notify();
        }

        public void SetupOwnerWindow(Window window)
        {
            ParamsDetailsViewModel.SetupOwnerWindow(window);
        }

        /// <summary>
        /// Asks to save a changed project; false keeps it open.
        /// </summary>
        public bool Close()
        {
            if (_project == null || !_projectManager.IsProjectChanged(_project))
            {
                return true;
            }
            MessageBoxResult result = MessageBox.Show("Сохранить изменения в проекте?", "Проект изменён",
                MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                return _projectManager.SaveProject(_project);
            }
            return result == MessageBoxResult.No;
        }
    }
}
