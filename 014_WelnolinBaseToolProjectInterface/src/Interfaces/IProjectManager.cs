/*
 * Contract for opening, creating and saving projects and their workspaces, and for checking
 * whether a project or its workspace has changed. Projects can be created blank, from a template
 * or from a device object.
 */
namespace Welnolin.Base.Tool.ProjectInterfaces.Interfaces
{
    public interface IProjectManager
    {
        IProject OpenProject(string fileName);
        IProject OpenProject();
        bool SaveProject(IProject project);
        bool SaveWorkspace(IProject project);
        bool LoadWorkspace(IProject project);
        IProject CreateNewProject();
        IProject CreateNewProjectFromTemplate();
        IProject CreateNewProjectFromDevice(object device);
        bool IsProjectChanged(IProject potentiallyChangedProject);
        bool IsWorkspaceNotChanged(IProject potentiallyChangedProject);
        void SaveInitialProject(IProject potentiallyChangedProject);
    }
}
