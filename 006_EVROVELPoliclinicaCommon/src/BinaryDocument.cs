/*
 * Serializable holder for a document's raw bytes, with its type, title and version and the class
 * and id of the object it belongs to.
 */
using System;

namespace EVROVEL.Policlinica.Common
{
    [Serializable]
    public sealed class BinaryDocument
    {
        public byte[] Data { get; set; }

        public String DocType { get; set; }

        /// <summary>
        /// Internal, so only code inside this assembly can read or set the Id, unlike the other
        /// public members.
        /// </summary>
        internal Guid Id { get; set; }

        public String ObjectClass { get; set; }

        public Guid ObjectId { get; set; }

        public String Title { get; set; }

        public int Version { get; set; }
    }
}
