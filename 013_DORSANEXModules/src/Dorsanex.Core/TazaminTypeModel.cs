/*
 * Pairs a type code, held here as text, with its title.
 */
using System;

namespace Dorsanex.Core
{
    public class TazaminTypeModel
    {
        public string TazminTypeCode { get; set; }
        public string TazminTypeTitle { get; set; }
    }
}
