/*
 * Plain data holder for one quota rule: a type, percentage and completes count, plus a field name,
 * logical operator and value list.
 */
using System;
using System.Web;

namespace RenroTra.Models
{
    public class SSQuota
    {
        public string Type { get; set; }

        public double Quotapercent { get; set; }

        public int Completes { get; set; }

        public string FieldName { get; set; }

        public string LogicalOperator { get; set; }

        public string ValueList { get; set; }
    }
}
