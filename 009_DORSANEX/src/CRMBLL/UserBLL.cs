/*
 * Forwards reads to UserDAL with a null connection and transaction, either listing every user or
 * listing what SelectAllCanRead returns for a ParentCode.
 */
using System;
using System.Collections.Generic;

using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;

namespace DORSANEX.CRMBLL
{
    [System.ComponentModel.DataObject]
    public class UserBLL
    {
        public UserBLL()
        {
        }

        public List<UserModel> SelectAll(string DatabaseName = "")
        {
            return UserDAL.SelectAll(null, null, DatabaseName);
        }

        public List<UserModel> SelectAllCanRead(Guid ParentCode, string DatabaseName = "")
        {
            return UserDAL.SelectAllCanRead(ParentCode, null, null, DatabaseName);
        }

    }
}
