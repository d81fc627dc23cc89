/*
 * Holds everything needed to build an indicator. This covers its group, optional owner, type,
 * unit, value type with a min–max range, distribution and period. It also holds three DataSets:
 * areas paired with queries, linked indicators, and affecting indicators. The constructor creates
 * each DataSet with one empty table whose columns are already defined, and callers fill them row
 * by row. The setters can replace a whole DataSet, and the replacement keeps whatever schema the
 * caller gives. All other members are plain fields behind properties.
 */
using System;
using System.Data;

namespace SharedEntities
{
    /// <summary>
    /// Параметры, необходимые для формирования показателя
    /// </summary>
    [Serializable]
    public class IndicatorParemeters
    {
        Guid id;
        string name;
        string groupName;
        Guid groupId;
        /// <summary>
        /// Null marks an indicator without an owner, and a new instance starts that way.
        /// </summary>
        Guid? ownerId;
        string description;
        string indicatorTypeName;
        Guid indicatorTypeId;
        string unit;
        string typeValueName;
        Guid typeValueId;
        /// <summary>
        /// The range bounds are stored exactly as given, with no ordering check between them, and
        /// both start at 0.
        /// </summary>
        float minValue;
        float maxValue;
        string distributionName;
        Guid distributionId;
        string periodName;
        Guid periodId;
        DataSet areasAndQuery;
        DataSet hugeIndicators;
        DataSet affectingIndicators;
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

        public string GroupName
        {
            get { return this.groupName; }
            set { this.groupName = value; }
        }

        public Guid GroupId
        {
            get { return this.groupId; }
            set { this.groupId = value; }
        }

        public Guid? OwnerId
        {
            get { return this.ownerId; }
            set { this.ownerId = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public string IndicatorTypeName
        {
            get { return this.indicatorTypeName; }
            set { this.indicatorTypeName = value; }
        }

        public Guid IndicatorTypeId
        {
            get { return this.indicatorTypeId; }
            set { this.indicatorTypeId = value; }
        }

        public string Unit
        {
            get { return this.unit; }
            set { this.unit = value; }
        }

        public string TypeValueName
        {
            get { return this.typeValueName; }
            set { this.typeValueName = value; }
        }

        public Guid TypeValueId
        {
            get { return this.typeValueId; }
            set { this.typeValueId = value; }
        }

        public float MinValue
        {
            get { return this.minValue; }
            set { this.minValue = value; }
        }

        public float MaxValue
        {
            get { return this.maxValue; }
            set { this.maxValue = value; }
        }

        public string DistributionName
        {
            get { return this.distributionName; }
            set { this.distributionName = value; }
        }

        public Guid DistributionId
        {
            get { return this.distributionId; }
            set { this.distributionId = value; }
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

        public DataSet AreasAndQuery
        {
            get { return this.areasAndQuery; }
            set { this.areasAndQuery = value; }
        }

        public DataSet HugeIndicators
        {
            get { return this.hugeIndicators; }
            set { this.hugeIndicators = value; }
        }

        public DataSet AffectingIndicators
        {
            get { return this.affectingIndicators; }
            set { this.affectingIndicators = value; }
        }

        public IndicatorParemeters()
        {
            this.ownerId = null;
            // Each DataSet gets exactly one table, which is why the following lines can reach it
            // as Tables[0].
            this.areasAndQuery = new DataSet();
            this.areasAndQuery.Tables.Add("AreasAndQuery");
            this.areasAndQuery.Tables[0].Columns.Add("AreaId");
            this.areasAndQuery.Tables[0].Columns.Add("AreaName");
            this.areasAndQuery.Tables[0].Columns.Add("AreaDescription");
            this.areasAndQuery.Tables[0].Columns.Add("AreaCode");
            this.areasAndQuery.Tables[0].Columns.Add("QueryId");
            this.areasAndQuery.Tables[0].Columns.Add("QueryName");
            // AreaSelect is typed boolean to hold a per-row selection flag. The other columns are
            // added without a type and hold strings, the ID columns included.
            this.areasAndQuery.Tables[0].Columns.Add("AreaSelect", Type.GetType("System.Boolean"));

            this.hugeIndicators = new DataSet();
            this.hugeIndicators.Tables.Add("HugeIndicators");
            // These column names begin with "Hung" while the table is named "HugeIndicators", so
            // code that reads these rows must use the column names exactly as written.
            this.hugeIndicators.Tables[0].Columns.Add("HungIndicatorId");
            this.hugeIndicators.Tables[0].Columns.Add("HungIndicatorName");
            this.hugeIndicators.Tables[0].Columns.Add("HungIndicatorDescr");
            this.affectingIndicators = new DataSet();
            this.affectingIndicators.Tables.Add("AffectingIndicators");
            // Same three-column layout as the table above (id, name, description), under a
            // different table and column prefix.
            this.affectingIndicators.Tables[0].Columns.Add("AffectingIndicatorId");
            this.affectingIndicators.Tables[0].Columns.Add("AffectingIndicatorName");
            this.affectingIndicators.Tables[0].Columns.Add("AffectingIndicatorDescr");
        }
    }
}
