namespace Welnolin.M2M.Base.DataTransfers
{
    using System.Windows.Media;

    /// <summary>
    /// Fixed set of connection states, each pairing a brush colour with a display text; compare by
    /// reference to these instances.
    /// </summary>
    public class ComCurrentStatus
    {
        public static readonly ComCurrentStatus Open = new ComCurrentStatus(Brushes.Green, "Порт открыт");

        public static readonly ComCurrentStatus AnswerOk = new ComCurrentStatus(Brushes.GreenYellow, "Есть ответы");

        public static readonly ComCurrentStatus AlreadyOpen = new ComCurrentStatus(Brushes.MediumVioletRed, "Порт уже открыт");

        public static readonly ComCurrentStatus AlreadyOpen2 = new ComCurrentStatus(Brushes.PaleVioletRed, "Порт открыт уже");

        public static readonly ComCurrentStatus Closed = new ComCurrentStatus(Brushes.Gray, "Порт закрыт");

        public static readonly ComCurrentStatus ClosedByUser = new ComCurrentStatus(Brushes.DarkGray, "Порт закрыт пользователем");

        public static readonly ComCurrentStatus ComPortNotExist = new ComCurrentStatus(Brushes.DarkRed, "Порт не найден");

        public static readonly ComCurrentStatus NoAnswer = new ComCurrentStatus(Brushes.Yellow, "Нет ответов");

        public static readonly ComCurrentStatus Error = new ComCurrentStatus(Brushes.Black, "Ошибка");

        public static readonly ComCurrentStatus Error2 = new ComCurrentStatus(Brushes.MidnightBlue, "Ошибка 2");

        /// <summary>
        /// Instances built here are never equal by reference to the predefined states, so the state
        /// checks in the event args will not match them.
        /// </summary>
        public ComCurrentStatus(SolidColorBrush color, string text)
        {
            this.Color = color;
            this.Text = text;
        }

        /// <summary>
        /// Enumerates the predefined states; ClosedByUser is not yielded here.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ComCurrentStatus> Values
        {
            get
            {
                yield return Open;
                yield return AnswerOk;
                yield return AlreadyOpen;
                yield return AlreadyOpen2;
                yield return Closed;
                yield return ComPortNotExist;
                yield return NoAnswer;
                yield return Error;
                yield return Error2;
            }
        }

        public new SolidColorBrush Color { get; }

        public string Text { get; }
    }
}
