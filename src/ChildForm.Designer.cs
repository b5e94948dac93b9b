namespace eDeklaracjeKlasyka
{
  using System;
  using System.Windows.Forms;

  public class ChildForm : Form
  {
    public IFrameForm FrameForm { get; set; }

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
