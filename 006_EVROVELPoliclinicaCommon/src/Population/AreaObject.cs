/*
 * Describes a mutable, serializable code-and-title record with a Guid identifier; ToString renders
 * the code and title for display.
 */
namespace EVROVEL.Policlinica.Common.Population
{
    using System;

    [Serializable]
    public class AreaObject
    {
        private Guid _id;
        private string _code;
        private string _title;

        /// <summary>
        /// Joins the code and title with a spaced dash: code "12" and title "North" give "12 -
        /// North". A null field formats as empty, so an unset object gives " - ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", this._code, this._title);
        }

        public string Code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        public Guid ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }
    }
}
