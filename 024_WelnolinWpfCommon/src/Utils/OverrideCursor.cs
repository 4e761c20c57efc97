using System;
using System.Windows.Input;

namespace Welnolin.WpfCommon.Utils
{
    /// <summary>
    /// Shows the given cursor until disposed, then restores the previous one.
    /// </summary>
    public class OverrideCursor : IDisposable
    {
        private readonly Cursor _previous;

        public OverrideCursor(Cursor cursor)
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previous;
        }
    }
}
