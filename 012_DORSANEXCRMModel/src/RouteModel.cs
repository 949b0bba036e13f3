/*
 * Holds one route with its keys, code and title, plus a GAreaGeographyID and its
 * AreaGeographyName.
 */
using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    public class RouteModel
    {
        public int RouteID { get; set; }
        public Guid GRouteID { get; set; }
        public Guid GAreaGeographyID { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string AreaGeographyName { get; set; }
    }
}
