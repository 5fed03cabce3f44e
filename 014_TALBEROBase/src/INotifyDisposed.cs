using System;

namespace TALBERO.Base
{
    /// <summary>
    /// Как обычно, реализующий интерфейс IDisposable, но имеющий дополнительно событие, поднимаемое при закрытии сущности.
    /// </summary>
    public interface INotifyDisposed : IDisposable
    {
        /// <summary>
        /// Вызывается после того, как сущность закрыта.
        /// </summary>
        event EventHandler Disposed;
    }
}
