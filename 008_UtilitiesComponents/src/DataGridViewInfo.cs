/*
 * Pairs a grid with its built-in vertical and horizontal scroll bars. It finds them by scanning
 * the grid's child controls once, at construction. The first match of each kind is kept, and each
 * stays null when no such child exists.
 */
using System;
using System.Windows.Forms;

namespace Utilities.Components {
  public sealed class DataGridViewInfo {
    public DataGridViewInfo(DataGridView dgv) {
      if(dgv == null) {
        throw new ArgumentNullException("dgv");
      }

      DataGridView = dgv;
      
      VScrollBar = null;
      HScrollBar = null;
      foreach(Control ctr in dgv.Controls) {
        if(VScrollBar == null) {
          VScrollBar = (ctr as VScrollBar);
        }

        if(HScrollBar == null) {
          HScrollBar = (ctr as HScrollBar);
        }
      }
    }

    public DataGridView  DataGridView { get; }
    public VScrollBar    VScrollBar   { get; }
    public HScrollBar    HScrollBar   { get; }
  }
}
