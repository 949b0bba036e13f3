/*
 * Starts the active workflow attached to a form for one saved record. SaveWorkFlow finds the
 * form's GUID in FormRoles and loads the active workflow definition for it from the named
 * database. It writes the stored bytes to a temporary file beside the executable, then packs the
 * current user, the referral model and the record's properties into a BaseArgument. RunWF.RunWf
 * receives this argument, a database connection and the file path.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Activities;
using DorsanexWin.Workflow;
using ArgessPayrollModel;
using DPABPMSBase;
using SecretariatModel;
using Dorsanex.Core.Domain.BPMS;
using Dorsanex.Data.Domain.BPMS;
using System.IO;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Win.Workflow
{
    public static class WfHelper
    {
        public static void SaveWorkFlow(Guid id, object obj, WfForms GFormID, ErjahModel m_eModel = null, string DatabaseName = "")
        {
            string temp_wfFileName = "";
            
            // The enum value is cast to its code to find the form's GUID.
            WorkflowModel workflowModel = WorkflowDAL.SelectByGFormIDActive(FormRoles.GetRole((int) GFormID).Uuid, null, null, DatabaseName);

            // When the form has no active workflow, nothing runs and no file is written.
            if (workflowModel == null || workflowModel.GWorkflowID == Guid.Empty)
                return;
            
            temp_wfFileName = Application.StartupPath + "\\tmp"
                + workflowModel.GWorkflowID.ToString().Replace("-", "x");

            byte[] bytes = null;
            bytes = workflowModel.WorkflowFile;

            // FileMode.Create overwrites any earlier file for the same workflow id.
            FileStream destinationFile = new FileStream(temp_wfFileName, System.IO.FileMode.Create);
            destinationFile.Write(bytes, 0, bytes.Length);
            destinationFile.Flush();
            destinationFile.Close();


            BaseArgument wf_data = new BaseArgument();

            EmployModel model = CGolobalValue.Person;

            if (model != null)
                wf_data.CurrentUserID = model.GempID;

            // A given referral model continues its workflow instance; without one, a new model
            // dated now is used.
            if (m_eModel != null)
            {
                wf_data.Erjah = m_eModel;
                wf_data.WfInstanceID = m_eModel.WfInstanceId;
            }
            else
            {
                wf_data.Erjah = new ErjahModel();
                wf_data.Erjah.ErjahDate = DateTime.Now;                
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict = obj.ConvertObjectToDictionary();
            
            wf_data.lstFormContentKeyValue = dict;
            wf_data.GMasterID = id;

            wf_data.DatabaseName = DatabaseName;

            RunWF.RunWf(wf_data, Dorsanex.Data.DorsanexConnectionManager.GetConnection(DatabaseName), temp_wfFileName);
        }
    }
}
