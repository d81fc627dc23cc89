namespace EVROVEL.Policlinica.Common.WcfInterfaces
{
    /// <summary>
    /// Детали отправляемого SOAP сообщения об ошибках безопасности
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SecurityAccessDeniedDetails : BaseDetails
    {
        /// <summary>
        /// Конструктор класса Details
        /// </summary>
        /// <param name="message">Детальное описание ошибки.</param>
        public SecurityAccessDeniedDetails(string message) : base(message) { }
    }
}
