using System.Windows;
using Welnolin.Programs.Tbk.BdTbkIO.Reader;
using Welnolin.Programs.Tbk.TbkService.Configuration;
using Welnolin.Programs.Tbk.TbkService.TbkProject.DTO;

namespace Welnolin.Programs.Tbk.TbkService.WelnolinDebug
{
	/// <summary>
	/// Debug window: loads the template of the project's module (task queue, module and its
	/// algorithms) from the BD folder of the settings and lists the algorithms.
	/// </summary>
	public partial class ModuleTemplateDownloadWindow : Window
	{
		public ModuleTemplateDownloadWindow(Project project)
		{
			InitializeComponent();
			var bdTbkPath = TbkServiceConfiguration.GetInstance().BDTbkPath;
			var taskQueue = BdTbkReader.ReadTaskQueue(bdTbkPath, project.ModuleName);
			var module = BdTbkReader.ReadModule(bdTbkPath, project.ModuleName, taskQueue);
			Title = "Шаблон модуля " + project.ModuleName;
			tbModuleName.Text = module?.Header?.Name;
			lbAlgorithms.ItemsSource = module?.Algorithms;
		}
	}
}
