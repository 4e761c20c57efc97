using System.Windows;

namespace Welnolin.WpfCommon.Tools
{
    public static class DialogShower
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowInfoOk(string message)
        {
            MessageBox.Show(message, "Информация", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowWarningOk(string message)
        {
            MessageBox.Show(message, "Предупреждение", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static MessageBoxResult ShowInfoYesNo(string message)
        {
            return MessageBox.Show(message, "Информация", MessageBoxButton.YesNo, MessageBoxImage.Information);
        }
    }
}
