/*
 * Plain shapes for risk seed data: a dimension with names, a description and its scopes, and each
 * scope with a decimal score, a description and grading texts. No list is created here, so both
 * lists stay null until they are assigned.
 */
using System.Collections.Generic;

namespace Jalrinix.DeviceManagement.RiskAssessments.DataSeed
{
    public class RiskLatitudeDescriptor
    {
        public string Name { get; set; }
        public string FullName { get; set; }

        public string Description { get; set; }

        public List<RiskLatitudeScopeDescriptor> RiskLatitudeScopes { get; set; }

    }

    public class RiskLatitudeScopeDescriptor
    {
        public decimal Scope { get; set; }

        public string Description { get; set; }

        public List<string> RiskLatitudeScopeGradings { get; set; }
    }
}
