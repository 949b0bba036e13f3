using System;
using System.Collections.Generic;

namespace DORSANEX.CRMModel
{
    /// <summary>
    /// Class with no members, so its instances carry no data.
    /// </summary>
    public class SecretariatModel
    {

    }
}
