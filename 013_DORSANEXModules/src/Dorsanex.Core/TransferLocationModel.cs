/*
 * Pairs an int location code with its name.
 */
using System;

namespace Dorsanex.Core
{
    public class TransferLocationModel
    {
        public int TransferLocationCode { get; set; }
        public string TransferLocationName { get; set; }
    }
}
