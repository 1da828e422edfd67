/*
 * Keeps one database connection open across short pauses between uses. Open stops the idle timer
 * and returns the wrapped connection, first passing it to DBUtils.OpenAndCacheSchemaInfos if it is
 * not open. Close only restarts a 5000 ms timer whose tick closes the connection and stops the
 * timer. An Open within those five seconds reuses the still-open connection.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using log4net;

namespace Utilities.Database
{
  // A class to reuse a connection within a reasonable timeframe.
  public class ReusableConnection : IDisposable
  {
    private readonly Timer                   mTimer;
    private readonly IDbConnection           mConnection;

    private bool isDisposed;

    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Alright")]
    public ReusableConnection(IDbConnection con)
    {
      this.mConnection = con;
      // A Windows Forms timer raises Tick through the creating thread's message loop, so the
      // delayed close happens only while that thread pumps messages.
      this.mTimer      = new Timer { Interval = 5000 };
      this.mTimer.Tick += this.OnTimerTick;
    }

    public void OnTimerTick(object sender, EventArgs e)
    {
      this.mConnection.Close();
      this.mTimer.Enabled = false;
    }

    public IDbConnection Open()
    {
      // We control the opening the first time.
      if (this.mConnection.State != ConnectionState.Open)
      {
        DBUtils.OpenAndCacheSchemaInfos(this.mConnection);
      }

      this.mTimer.Enabled = false;
      return this.mConnection;
    }

    public void Close()
    {
      this.mTimer.Enabled = true;
    }

    protected virtual void Dispose(bool disposing)
    {
      if (this.isDisposed || !disposing)
      {
        return;
      }

      if (this.mTimer != null)
      {
        this.mTimer.Tick -= this.OnTimerTick;
        this.mTimer.Dispose();
      }

      this.mConnection?.Dispose();

      this.isDisposed = true;
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
