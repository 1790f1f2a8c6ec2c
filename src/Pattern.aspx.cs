using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Data.SqlClient;

namespace CacheDemos {
  public class Pattern : System.Web.UI.Page { 
    private void Page_Load(object sender, System.EventArgs e) {
      String cacheId = "myDataset";
      DataSet ds = null;

      // The first request stores an empty DataSet with a one-hour absolute expiry and no sliding
      // expiry. Later requests within the hour get that same object back, which is why the cast
      // below expects a DataSet.
      if (Cache[cacheId] == null) {
        ds = new DataSet("Dataset");
        Cache.Insert(cacheId, ds, null, 
                     DateTime.Now.AddHours(1), TimeSpan.Zero);
      }
      else {
        ds = (DataSet) Cache[cacheId];
      }
    }

    #region Web Form Designer generated code
    override protected void OnInit(EventArgs e) {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }
    
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
  }
}
