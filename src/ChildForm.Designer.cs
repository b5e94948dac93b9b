namespace eDeklaracjeKlasyka
{
  using System;
  using System.Windows.Forms;

  public class ChildForm : Form
  {
    IFrameForm frameForm;
    // Under Mono a window made an MDI child only in OnLoad breaks when it closes, so the parent
    // is set here, before Show.
    public IFrameForm FrameForm
    {
      get { return frameForm; }
      set { frameForm = value; if (value != null) this.MdiParent = value.FrameForm; }
    }

    public ChildForm()
    {
    }

    protected override void OnLoad(EventArgs e)
    {
      if (this.FrameForm != null) this.MdiParent = this.FrameForm.FrameForm;
      base.OnLoad(e);
    }

    protected void OnChildFormClosing()
    {
      if (this.FrameForm != null) this.FrameForm.EnableFrame();
    }
  }

}
