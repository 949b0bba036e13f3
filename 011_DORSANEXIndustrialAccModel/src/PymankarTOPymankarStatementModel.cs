/*
 * Links a person, by GPersonToPymankarID with code and name, to a Pymankar statement through
 * GPymankarStatementID.
 */
using System;

namespace DORSANEX.IndustrialAccModel
{
    public class PymankarTOPymankarStatementModel
    {
        public PymankarTOPymankarStatementModel()
        {

        }

        public Guid GPymankarToPymankarStatemantID { get; set; }


        public Guid GPymankarStatementID { get; set; }

        public Guid GPersonToPymankarID { get; set; }

        public string PersonCode { get; set; }
        public string PersonName { get; set; }


    }
}
