using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;

namespace JalnovoAccData
{
    /// <summary>Detail groups (dbo.tblDetailGroup) with their code ranges.</summary>
    public static class DetailGroupData
    {
        /// <summary>The groups of one kind (1: persons and companies), by name. GuCode is the asking user.</summary>
        public static List<DetailGroupModel> SelectAllByGroupType(Guid GuCode, int GroupType)
        {
            SqlCommand cmd = ModuleConnection.Command(null, null, JalnovoAccWin.CGolobalValue.sqlconectionString);
            cmd.CommandText = "SELECT * FROM dbo.tblDetailGroup WHERE GroupType = @GroupType ORDER BY DetailName";
            cmd.Parameters.AddWithValue("@GroupType", GroupType);
            return ModuleRows.Read<DetailGroupModel>(cmd, null);
        }
    }
}
