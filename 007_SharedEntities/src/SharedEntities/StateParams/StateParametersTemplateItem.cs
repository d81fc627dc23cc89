/*
 * Represents one stored option of a form. Its position, default value and ID are fixed when it is
 * created, while its current value can change. Clone produces a separate item carrying the same
 * data.
 */
using System;

namespace SharedEntities.StateParams
{
    /// <summary>
    /// Опция, привязанная к конкретной форме. 
    /// Так состоя форма с различными опциями будет храниться по разному.
    /// </summary>
    public class StateParametersTemplateItem
    {
        string position;
        string defaultValue;
        string value;
        Guid id;

        public StateParametersTemplateItem(string position, string defaultValue, Guid id)
        {
            this.Position = position;
            this.DefaultValue = defaultValue;
            this.ID = id;
        }

        public string Position
        {
            get { return position; }
            private set { position = value; }
        }

        public string DefaultValue
        {
            get { return defaultValue; }
            private set { defaultValue = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public Guid ID
        {
            get { return id; }
            private set { id = value; }
        }


        public StateParametersTemplateItem Clone()
        {
            // The Guid is rebuilt from its bytes, which gives an equal ID. Value is copied
            // afterwards because the constructor does not take a current value.
            StateParametersTemplateItem it = new StateParametersTemplateItem(this.Position, this.DefaultValue, new Guid(this.ID.ToByteArray()));
            it.Value = Value;
            return it;
        }
    }
}
