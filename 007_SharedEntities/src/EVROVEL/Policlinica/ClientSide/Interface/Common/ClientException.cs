using System;

namespace EVROVEL.Policlinica.ClientSide.Interface.Common
{
    /// <summary>
    /// Исключение клиентской части: базовое для исключений форм и их библиотек.
    /// </summary>
    public class ClientException : Exception
    {
        public ClientException(string message) : base(message)
        {
        }
        public ClientException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
