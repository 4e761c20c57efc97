/*
 * Holds the project list and the parameters of the currently selected group for a tree view.
 * SelectParamGroup caches one ObservableCollection per group, so returning to a group restores the
 * same collection instance, together with any edits made to it.
 */
namespace Welnolin.Base.Tool.ProjectTree.Models
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Welnolin.Base.Tool.ProjectInterfaces.Interfaces;

    public class ParamGroupProjectTreeModel
    {
        public Dictionary<IParamGroup, ObservableCollection<IValueParam>> ParamGroupToParams { get; set; } = new Dictionary<IParamGroup, ObservableCollection<IValueParam>>();

        public ParamGroupProjectTreeModel(IProject project)
        {
            this.Projects = new List<IProject> { project };
            this.SelectedGroupParams = new ObservableCollection<IValueParam>();
        }

        public List<IProject> Projects { get; set; }

        public IParamGroup SelectedParamGroup { get; set; }

        public ObservableCollection<IValueParam> SelectedGroupParams { get; set; }

        public void SelectParamGroup(IParamGroup paramGroup)
        {
            this.SelectedParamGroup = paramGroup;
            // The cached collection is copied once from paramGroup.Parameters, so later changes to
            // that source do not show up. A null group makes this lookup throw.
            if (ParamGroupToParams.ContainsKey(paramGroup))
            {
                SelectedGroupParams = ParamGroupToParams[paramGroup];
            }
            else
            {
                this.ParamGroupToParams[paramGroup] = new ObservableCollection<IValueParam>(paramGroup.Parameters);
                SelectedGroupParams = this.ParamGroupToParams[paramGroup];
            }
        }
    }
}
