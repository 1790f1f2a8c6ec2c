using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Data.SqlClient;

namespace CacheDemos {
  public class Callbacks2 : System.Web.UI.Page {
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label Label1;
    protected string suffix = "*";

    /// <summary>
    /// The suffix defaults to the time this page instance was created. A query value "s" replaces
    /// it on load.
    /// </summary>
    public Callbacks2() {
      suffix = DateTime.Now.ToString();
    }

    private void Page_Load(object sender, System.EventArgs e) {
      if (Request["s"] != null) {
        suffix = Request["s"];
      }
      String itemName = "callbackItem";
      object cached = Cache[itemName];
      if (cached == null) {
        CacheItemRemovedCallback removedCallback = 
          new CacheItemRemovedCallback(onRemove);
        
        Label1.Text = "Generated: " + DateTime.Now.ToString();
        Cache.Insert(itemName, 
                     DateTime.Now.ToString(), 
                     null,  DateTime.Now.AddSeconds(5), 
                     Cache.NoSlidingExpiration,
                     CacheItemPriority.Default,
                     removedCallback);
      }
      else {
        Label1.Text = "Cached: " + cached.ToString();
      }
    }

    /// <summary>
    /// An instance callback keeps this page object alive. Every later expiry appends the suffix
    /// held by the instance that first inserted the entry, so with ?s=! the value grows "t", "t!",
    /// "t!!". An entry that was removed or replaced (Removed) is not put back.
    /// </summary>
    private void
    onRemove(String key, object val, CacheItemRemovedReason reason) {
      if (reason == CacheItemRemovedReason.Removed) {
        return;
      }
      CacheItemRemovedCallback removedCallback = 
          new CacheItemRemovedCallback(onRemove);

      Cache.Insert(key,
            val.ToString() + suffix , null, DateTime.Now.AddSeconds(5),
            Cache.NoSlidingExpiration,
            CacheItemPriority.Default, removedCallback);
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
