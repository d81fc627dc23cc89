/*
 * Carries the data needed to build a group: identity, parent, optional owner, period, and a
 * DataSet of areas to pick from. The constructor gives that DataSet one table with its columns
 * already defined, so callers can add rows straight away. The Areas setter can replace the whole
 * DataSet, and the replacement keeps whatever schema the caller supplies.
 */
using System;
using System.Data;

namespace SharedEntities
{
    /// <summary>
    /// Параметры, необходимые для формирования группы
    /// </summary>
    [Serializable]
    public class GroupParemeters
    {
        Guid id;
        string name;
        string description;
        Guid parentId;
        /// <summary>
        /// Null means the group has no owner, and a new instance starts that way.
        /// </summary>
        Guid? ownreId;
        string periodName;
        Guid periodId;
        DataSet areas;
        public Guid Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public Guid ParentId
        {
            get { return this.parentId; }
            set { this.parentId = value; }
        }

        public Guid? OwnerId
        {
            get { return this.ownreId; }
            set { this.ownreId = value; }
        }

        public string PeriodName
        {
            get { return this.periodName; }
            set { this.periodName = value; }
        }

        public Guid PeriodId
        {
            get { return this.periodId; }
            set { this.periodId = value; }
        }

        public DataSet Areas
        {
            get { return this.areas; }
            set { this.areas = value; }
        }

        public GroupParemeters()
        {
            this.ownreId = null;
            this.areas = new DataSet();
            this.areas.Tables.Add("Areas");
            // The table is reached as Tables[0] because it is the only table in the set. Every
            // column except AreaSelect is added without a type and so holds strings, AreaId
            // included.
            this.areas.Tables[0].Columns.Add("AreaId");
            this.areas.Tables[0].Columns.Add("AreaName");
            this.areas.Tables[0].Columns.Add("AreaDescription");
            this.areas.Tables[0].Columns.Add("AreaCode");
            this.areas.Tables[0].Columns.Add("AreaSelect", Type.GetType("System.Boolean"));
        }
    }
}
