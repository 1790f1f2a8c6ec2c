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
  public class Callbacks : System.Web.UI.Page {
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label Label1;

    private void Page_Load(object sender, System.EventArgs e) {
      String itemName = "callbackItem";
      object cached = Cache[itemName];
      // Only a request that finds the key empty creates the entry. Later requests within the five
      // seconds show the cached text.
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
    /// This runs when the entry leaves the cache, outside any page request, so it is static and
    /// reaches the cache through HttpRuntime. It puts the same key back for five more seconds with
    /// itself as the callback. Each expiry adds one "*", so "t" becomes "t*", then "t**". An entry
    /// that was removed or replaced (Removed) is not put back.
    /// </summary>
    private static void
    onRemove(String key, object val, CacheItemRemovedReason reason) {
      if (reason == CacheItemRemovedReason.Removed) {
        return;
      }
      CacheItemRemovedCallback removedCallback = 
          new CacheItemRemovedCallback(onRemove);

      HttpRuntime.Cache.Insert(
            key,
            val.ToString() + "*" , null, DateTime.Now.AddSeconds(5),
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
