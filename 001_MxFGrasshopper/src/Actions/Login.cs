/*
 * Turns a username and password into one encrypted text token. Both inputs are joined with a
 * comma, the text is passed to EncryptionUtils.Encrypt, and the result goes to the single
 * LoginToken output.
 */
using Grasshopper.Kernel;
using Brinofen;
using MxFGrasshopper.Resources;
using System;
using System.Drawing;

namespace MxFGrasshopper
{
    [Obsolete]
    public class Login : GH_Component
    {
        public Login()
          : base("Login", "Login", "Login", Defines.MxFrameName, "Actions & Model")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Username", "Username", "Username", GH_ParamAccess.item);
            pManager.AddTextParameter("Password", "Password", "Password", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager) => pManager.AddTextParameter("LoginToken", "LoginToken", "LoginToken", GH_ParamAccess.item);

        protected override void SolveInstance(IGH_DataAccess da)
        {
            string username = "";
            // If either input has no data, the solve returns before SetData, so LoginToken gets no
            // value for this run.
            if (!da.GetData(0, ref username))
            {
                return;
            }

            string password = "";
            if (!da.GetData(1, ref password))
            {
                return;
            }

            // The comma is the separator that ModelCreateWs later splits the decrypted token on.
            string encrypted = EncryptionUtils.Encrypt(username + "," + password);
            da.SetData(0, encrypted);
        }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while documents that already
        /// contain it can still load it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override Bitmap Icon => Resources.Resources.Settings_24;

        public override Guid ComponentGuid => new Guid("69f771fc-20c7-4526-8513-7d4efa7df2d0");
    }
}
