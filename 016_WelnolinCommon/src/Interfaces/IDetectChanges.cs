using System.Collections.Generic;

namespace Welnolin.Common.Interfaces
{
    /// <summary>
    /// Интерфейс, позволяющий создать функционал по определение изменения данных в форме 
    /// </summary>
    public interface IDetectChanges<T>
    {
        /// <summary>
        /// Этот метод можно реализовать для возвращения исходных данных формы
        /// </summary>
        ICollection<T> GetInitialObjects();

        /// <summary>
        /// Данное имя можно реализовать для сохранения исходных данных формы
        /// </summary>
        void SetInitialObjects(ICollection<T> objects);

        /// <summary>
        /// Сигнализирует о том, возникает ли сейчас ошибка валидации. Если ошибка валидации возникает
        /// мы определяем, что форма изменилась. Иначе проверяем изменились ли объекты
        /// </summary>
        bool IsFormValid { get; set; }

        /// <summary>
        /// Метод,посредством которого можно определить были ли внесены какие-либо изменения
        /// </summary>
        bool IsFormChanged();
    }
}
