/*
 * Shows two cache entries, "one" and "two", and lets the user set or remove each with a button.
 * Each click handler changes the ASP.NET cache and then calls UpdateLabels, which reads both keys
 * back into the labels. Setting "one" stores TextBox1's text until an absolute deadline. Setting
 * "two" stores TextBox2's text with a dependency on key "one".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Caching;

namespace CacheDemos {
  public class CacheAPI : System.Web.UI.Page {
    protected System.Web.UI.WebControls.Label Item1Label;
    protected System.Web.UI.WebControls.Label ItemLabel2;
    protected System.Web.UI.WebControls.Button DeleteOneButton;
    protected System.Web.UI.WebControls.Button DeleteTwoButton;
    protected System.Web.UI.WebControls.TextBox TextBox1;
    protected System.Web.UI.WebControls.Button UpdateOneButton;
    protected System.Web.UI.WebControls.TextBox TextBox2;
    protected System.Web.UI.WebControls.Button UpdateTwoButton;
    protected System.Web.UI.WebControls.Label DurationLabel;
    /// <summary>
    /// Lifetime in seconds for both entries, counted from the click and shown in DurationLabel; a
    /// click at 12:00:00 keeps the value until 12:00:30.
    /// </summary>
    protected int duration = 30;

    private void Page_Load(object sender, System.EventArgs e) {
      // Postbacks skip this because the button handlers, which run after Load, redraw the labels
      // once the cache has changed.
      if (!this.Page.IsPostBack) {
        UpdateLabels();
      }
    }

    private void UpdateLabels() {
      DurationLabel.Text = duration.ToString()  + " seconds";
      // The cache gives null for a missing, removed or expired key, which is shown as "(null)".
      object one = Cache["one"];
      if (one != null) {
        Item1Label.Text = one.ToString();
      }
      else {
        Item1Label.Text = "(null)";
      }

      object two = Cache["two"];
      if (two != null) {
        ItemLabel2.Text = two.ToString();
      }
      else {
        ItemLabel2.Text = "(null)";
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
      this.DeleteOneButton.Click += new System.EventHandler(this.DeleteOneButton_Click);
      this.DeleteTwoButton.Click += new System.EventHandler(this.DeleteTwoButton_Click);
      this.UpdateOneButton.Click += new System.EventHandler(this.UpdateOneButton_Click);
      this.UpdateTwoButton.Click += new System.EventHandler(this.UpdateTwoButton_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    private void DeleteOneButton_Click(object sender, System.EventArgs e) {
      Cache.Remove("one");
      UpdateLabels();
    }

    private void UpdateOneButton_Click(object sender, System.EventArgs e) {
      // TimeSpan.Zero turns off sliding expiration, so reading the entry never pushes back its
      // absolute deadline.
      Cache.Insert("one", TextBox1.Text, null, 
                   DateTime.Now.AddSeconds(duration),
                   TimeSpan.Zero, CacheItemPriority.Default, null);

      UpdateLabels();
    }

    private void DeleteTwoButton_Click(object sender, System.EventArgs e) {
      Cache.Remove("two");
      UpdateLabels();
    }

    private void UpdateTwoButton_Click(object sender, System.EventArgs e) {
      // The key dependency ties "two" to "one": when "one" is removed, replaced or expires, "two"
      // is dropped too, so deleting one clears both labels.
      Cache.Insert("two", TextBox2.Text, 
                   new CacheDependency(null, 
                                       new string [] {"one"}),
                   DateTime.Now.AddSeconds(duration),
                   TimeSpan.Zero, CacheItemPriority.Default, null);
      UpdateLabels();
    }
  }
}
