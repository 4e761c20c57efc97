/*
 * Fixed set of connection states, each a display text paired with a WPF brush.
 * ComCurrentStatusChangedEventArgs compares the predefined instances by reference, so a state
 * built with the public constructor never equals one of them, even if its text matches. The
 * predefined states store only a brush name and resolve it through reflection on Brushes the first
 * time Color is read.
 */
namespace Welnolin.M2M.Base.DataTransfers
{
    using System.Windows.Media;

    public class ComCurrentStatus
    {
        public static readonly ComCurrentStatus Open = new ComCurrentStatus(nameof(Brushes.Green), "Порт открыт");

        public static readonly ComCurrentStatus AnswerOk = new ComCurrentStatus(nameof(Brushes.GreenYellow), "Есть ответы");

        public static readonly ComCurrentStatus AlreadyOpen = new ComCurrentStatus(nameof(Brushes.MediumVioletRed), "Порт уже открыт");

        /// <summary>
        /// AlreadyOpen and AlreadyOpen2 use the same words in a different order, so IsChanged,
        /// which compares Text, still tells them apart.
        /// </summary>
        public static readonly ComCurrentStatus AlreadyOpen2 = new ComCurrentStatus(nameof(Brushes.PaleVioletRed), "Порт открыт уже");

        public static readonly ComCurrentStatus Closed = new ComCurrentStatus(nameof(Brushes.Gray), "Порт закрыт");

        public static readonly ComCurrentStatus ClosedByUser = new ComCurrentStatus(nameof(Brushes.DarkGray), "Порт закрыт пользователем");

        public static readonly ComCurrentStatus ComPortNotExist = new ComCurrentStatus(nameof(Brushes.DarkRed), "Порт не найден");

        public static readonly ComCurrentStatus NoAnswer = new ComCurrentStatus(nameof(Brushes.Yellow), "Нет ответов");

        public static readonly ComCurrentStatus Error = new ComCurrentStatus(nameof(Brushes.Black), "Ошибка");

        public static readonly ComCurrentStatus Error2 = new ComCurrentStatus(nameof(Brushes.MidnightBlue), "Ошибка 2");

        /// <summary>
        /// Takes the brush directly; _brushName stays null, so Color has to return this brush as
        /// given.
        /// </summary>
        public ComCurrentStatus(SolidColorBrush color, string text)
        {
            this._color = color;
            this.Text = text;
        }

        /// <summary>
        /// The predefined states name their brush and take it on first use of Color, so they also
        /// serve where WPF is not loaded (the connection code below the windows, and its tests).
        /// </summary>
        private ComCurrentStatus(string brushName, string text)
        {
            this._brushName = brushName;
            this.Text = text;
        }

        private SolidColorBrush _color;

        private readonly string _brushName;

        /// <summary>
        /// Yields nine of the predefined states in declaration order; ClosedByUser is not among
        /// them.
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

        /// <summary>
        /// The first read looks up the static Brushes property named by _brushName, e.g. "Green",
        /// and caches it in _color; later reads return the cached brush.
        /// </summary>
        public new SolidColorBrush Color => this._color ?? (this._color = (SolidColorBrush)typeof(Brushes).GetProperty(this._brushName).GetValue(null));

        public string Text { get; }
    }
}
