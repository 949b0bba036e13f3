/*
 * Data holder assigning a LossQuantity to one employee (Guid, code, name) for a given production
 * and production-loss row. Unlike the other models here it carries no Serializable attribute, and
 * its empty constructor leaves every Guid as Guid.Empty and every string null.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class LossToOperatorEntity
    {
        public LossToOperatorEntity()
        {

        }

        public Guid GLossToOperatorId
        {
            get;
            set;
        }

        public Guid GProductionId
        {
            get;
            set;
        }

        public Guid GProductionLossProductId
        {
            get;
            set;
        }

        public Guid GEmployId
        {
            get;
            set;
        }

        public string EmpCode
        {
            get;
            set;
        }

        public string EmpName
        {
            get;
            set;
        }

        public decimal LossQuantity
        {
            get;
            set;
        }
    }

}
