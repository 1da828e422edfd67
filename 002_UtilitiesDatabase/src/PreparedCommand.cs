/*
 * Pairs a database command with its IPreparedCommandInfo and owns that command. The command is
 * either taken as given or created from a connection with the query text set, and disposing the
 * wrapper disposes the command.
 */
using System;
using System.Data;

namespace Utilities.Database
{
  public class PreparedCommand : IDisposable
  {
    private bool isDisposed;

    public IDbCommand Command { get; }

    public IPreparedCommandInfo Infos { get; }

    public PreparedCommand(IDbCommand cmd, IPreparedCommandInfo infos)
    {
      if (cmd == null)
        throw new ArgumentNullException(nameof (cmd));
      if (infos == null)
        throw new ArgumentNullException(nameof (infos));
      this.Command = cmd;
      this.Infos = infos;
    }

    public PreparedCommand(
      IConnectionWithTransaction con,
      string query,
      IPreparedCommandInfo infos)
    {
      if (con == null)
        throw new ArgumentNullException(nameof (con));
      if (infos == null)
        throw new ArgumentNullException(nameof (infos));
      this.Command = con.CreateCommand();
      this.Command.CommandText = query;
      this.Infos = infos;
    }

    /// <summary>
    /// Only the first call with disposing true disposes the command; later calls do nothing more.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing && !this.isDisposed)
        this.Command.Dispose();
      this.isDisposed = true;
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
    }
  }
}
