using System;
using System.Configuration;

namespace EVROVEL.Policlinica.ClientSide.Interface.Common
{
    /// <summary>
    /// Исключение, серьезное - приводит к закрытию программы без предупреждения,
    /// Обычно это исключения уровня инфраструктуры
    /// </summary>
    public class FatalClientException : ClientException
    {
        public FatalClientException(string message) : base(message)
        {
        }
        public FatalClientException(string message, System.Exception ex)
            : base(message, ex)
        {
        }
        /// <summary>
        /// A ConfigurationErrorsException argument binds to this overload rather than the Exception
        /// one, since it is the more specific type; both pass the same arguments to the base.
        /// </summary>
        public FatalClientException(string message, ConfigurationErrorsException ex)
            : base(message, ex)
        {
        }
    }

    /// <summary>
    /// Исключение, возникает, обычно, исключение внутри формы перед отправкой информации.
    /// Существо исключения - обёртка, одновременно сохраняющая исходное сообщение и новое, пригодное для отдачи пользователю.
    /// Фактически - оно должно быть прикрыто обработчиком сохранения карты и пользователю не выводится.
    /// </summary>
    public class CardVisitSaveException : ClientException
    {
        public CardVisitSaveException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// The message is the text meant for the user; the original exception stays reachable as
        /// the inner one.
        /// </summary>
        public CardVisitSaveException(string message, System.Exception ex)
            : base(message, ex)
        {
        }
        /// <summary>
        /// Chosen over the Exception overload for configuration errors, as in FatalClientException.
        /// </summary>
        public CardVisitSaveException(string message, ConfigurationErrorsException ex)
            : base(message, ex)
        {
        }
    }

}
