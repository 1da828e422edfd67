using Utilities.Collections;

namespace Utilities.Components;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Immutable;
using log4net;



//======================================================================
/// <summary>
/// <para>Ermöglicht die horizontale Synchronisation eines Daten-DataGridViews mit anderen DataGridViews (Summenzeilen, etc.).</para>
/// <para>Für einen einzelnen Summenbereich.</para>
/// </summary>
//----------------------------------------------------------------------
public class DgvSyncHorizontally : IDisposable{
    private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType!); 

    private DataGridViewInfo?        mDaten;
    private ImmutableArray<DataGridViewInfo> mSummen = ImmutableArray<DataGridViewInfo>.Empty;

    private bool                isDisposed;

    //--------------------------------------------------------------
    /// <summary>
    /// Wenn true, wird das Scrollen eines Summen-DataGridViews nicht an die anderen DataGridViews weitergegeben.
    /// </summary>
    /// <remarks>
    /// Wird gesetzt, solange die Summen-DataGridViews von dieser Instanz selbst angepasst werden.
    /// </remarks>
    //--------------------------------------------------------------
    protected bool SuspendSummenToDataScrollUpdate{ get; set; }

    //--------------------------------------------------------------
    /// <summary>
    /// Das Daten-DataGridView, mit dem die Summen-DataGridViews synchronisiert werden.
    /// </summary>
    //-------------------------------------------------------------- 
    public DataGridView? DgvDaten {
        get {
            if (mDaten == null)
                return null;

            return mDaten.DataGridView; 
        }
        protected set {
            // The handlers of the old grid are always removed before the reference is replaced, so
            // no grid stays hooked to this instance. Setting the same grid again does nothing.
            if (mDaten == null || mDaten.DataGridView != value) {
                Detach();

                if (value == null)
                    mDaten = null;
                else
                    mDaten = new DataGridViewInfo(value); 

                // Attach returns early when the value was null.
                Attach();
            }
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// Die aktuell eingebundenen Summen-DataGridViews.
    /// </summary>
    /// <remarks>
    /// Um Summen-DataGridViews hinzuzufügen/zu entfernen, <see cref="AddSummen"/> und/oder <see cref="RemoveSummen"/> benutzen.
    /// </remarks>
    //--------------------------------------------------------------
    public IImmutableList<DataGridViewInfo> DgvSummen => mSummen;

    //-------------------------------------------------------------- 
    /// <summary>
    /// Fügt den gegebenen <paramref name="dgv"/> einem neuen Summen-DataGridViewInfo hinzu.
    /// </summary>
    //-------------------------------------------------------------- 
    public Optional.Option<DataGridViewInfo> AddSummen(DataGridView? dgv) {
        if (dgv == null)
            return Optional.None.Value;

        // The new info is only appended to mSummen when one was created. The list is immutable, so
        // readers of DgvSummen keep their old snapshot.
        return CreateSummenInfo(dgv).Pipe(item => mSummen = mSummen.Add(item));
    }

    //--------------------------------------------------------------
    /// <summary>
    /// Fügt die gegebenen <paramref name="dgv"/> neuen Summen-DataGridViewInfos hinzu.
    /// </summary>
    //--------------------------------------------------------------
    public IEnumerable<DataGridViewInfo> AddSummen(IEnumerable<DataGridView?>? dgv) {
        if (dgv == null)
            return ImmutableArray<DataGridViewInfo>.Empty;

        List<DataGridViewInfo> result = new();

        // Null entries are skipped. The result holds only the infos created in this call; the
        // constructor passes exactly these to InitSummen.
        foreach (var d in dgv.WhereNotNull())
            CreateSummenInfo(d).Pipe(item => { 
                mSummen = mSummen.Add(item);
                result.Add(item);
            });

        return result;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// Entfernt die Summen-DataGridViewInfo mit dem gegebenen <paramref name="dgv"/>.
    /// </summary>
    //--------------------------------------------------------------
    public void RemoveSummen(DataGridView? dgv) {
        // Every entry with this grid is removed, and its handlers are unhooked before it leaves
        // the list. Passing null or an unknown grid removes nothing.
        mSummen = mSummen.RemoveAll(i => {
            if (i.DataGridView == dgv) {
                DisposeSummenInfo(i);
                return true;
            }
            return false;
        });
    }

    //---------------------------------------------------------
    /// <summary>
    /// Erstellt eine neue <see cref="DataGridViewInfo"/> für das gegebenen Summen-Dgv.
    /// </summary>
    /// <remarks>
    /// Wird normalerweise in <see cref="AddSummen(IEnumerable{DataGridView?})"/> aufgerufen.
    /// </remarks>
    /// <param name="dgv">Kann null sein, dann wird kein Ergebnis zurückgegeben.</param>
    //---------------------------------------------------------
    protected virtual Optional.Option<DataGridViewInfo> CreateSummenInfo(DataGridView? dgv) {
        if (dgv == null)
            return Optional.None.Value;

        var result = new DataGridViewInfo(dgv) {
            DataGridView = {
                ScrollBars            = ScrollBars.Vertical,
                AllowUserToAddRows    = false,
                AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = false,
                AllowUserToResizeColumns = false,
                AllowUserToResizeRows = false
            }
        };

        // Hooked for every created info and unhooked in DisposeSummenInfo. Subclasses that
        // override one of the two should keep them paired.
        result.DataGridView.Scroll += OnScrollSummen;

        // The height is set right away for the new grid only. Columns and the row come later in
        // InitSummen.
        UpdateSumHeight(result.AsSingleton());
        return result;
    }

    //---------------------------------------------------------
    /// <summary>
    /// Wird aufgerufen, wenn ein Summen-DataGridViewInfo aus dieser Sync.-Instanz entfernt, 
    /// bzw. diese Sync.-Instanz in <see cref="Dispose(bool)"/> disposed wird.
    /// Trennt die Events des Object vom <see cref="DataGridViewInfo.DataGridView"/>.
    /// </summary>
    /// <remarks>
    /// Diese Methode muss nicht aufgerufen werden, wenn <see cref="CreateSummenInfo"/> nie durchgeführt wurde. 
    /// </remarks>
    //---------------------------------------------------------
    protected virtual void DisposeSummenInfo(DataGridViewInfo info) {
        if (info != null && info.DataGridView != null) {
            info.DataGridView.Scroll -= OnScrollSummen;
            info.DataGridView.DataSourceChanged -= OnDataSourceChanged;
        }
    }

    //--------------------------------------------------------------
    /// <summary>
    /// True, wenn <paramref name="info"/> nicht null ist und <see cref="DataGridViewInfo.DataGridView"/> nicht null ist.
    /// False, wenn <paramref name="info"/> null ist oder <see cref="DataGridViewInfo.DataGridView"/> null ist.
    /// </summary>
    //--------------------------------------------------------------
    protected static bool IsSet([NotNullWhen(true)] DataGridViewInfo? info) => info != null && info.DataGridView != null;

    //---------------------------------------------------------
    /// <summary>
    /// Stellt die Höhe aller Summen-DataGridViews so ein, dass das Summen-Datagridview nur die sichtbaren Zeilen anzeigt.
    /// </summary>
    /// <remarks>
    /// Folgende Events verändern dei Höhe:
    /// - Summen-DataGridView <see cref="DataGridView.DataSourceChanged"/>
    /// </remarks>
    //---------------------------------------------------------
    public virtual void UpdateSumHeight() => UpdateSumHeight(mSummen);

    //---------------------------------------------------------
    /// <summary>
    /// Stellt die Höhe aller Summen-DataGridViews so ein, dass das Summen-Datagridview nur die sichtbaren Zeilen anzeigt.
    /// </summary>
    /// <remarks>
    /// Folgende Events verändern dei Höhe:
    /// - Summen-DataGridView <see cref="DataGridView.DataSourceChanged"/>
    /// </remarks>
    //---------------------------------------------------------
    protected static void UpdateSumHeight(IEnumerable<DataGridViewInfo>? summen) {
        if (summen == null)
             return;

        foreach (var sum in summen) {
            if (IsSet(sum)) {
                // Height is the sum of all row heights, plus the column header height if it is
                // shown, plus 2. Example: one row of 22 with hidden headers gives 24 before the
                // loop below.
                int height = 0;
            
                foreach (DataGridViewRow row in sum.DataGridView.Rows) {
                    height += row.Height;
                }
        
                if (sum.DataGridView.ColumnHeadersVisible)
                    height += sum.DataGridView.ColumnHeadersHeight;
        
                // Grids without a known vertical scroll bar are left at their current height.
                if (sum.VScrollBar != null) {
                    sum.DataGridView.Height = height + 2;

                    // Grows the grid one pixel at a time until its vertical scroll bar hides. This
                    // only ends if the grid lays itself out again as soon as Height is set, which
                    // is why the height can only be set correctly on visible grids.
                    while (sum.VScrollBar.Visible)
                        sum.DataGridView.Height += 1;
                }
            }
        }
    }

    //--------------------------------------------------------
    /// <summary>
    /// Initialisiert alle Dgv (Daten und Summen) für Sync.
    /// </summary>
    /// <param name="daten">Kann null sein, <see cref="DgvDaten"/> wird nicht gesetzt</param>
    /// <param name="summen">Kann null sein, <see cref="DgvSummen"/> wird nicht gesetzt.</param>
    //--------------------------------------------------------
#pragma warning disable IDE0060 // Entfernen Sie nicht verwendete Parameter
    public DgvSyncHorizontally(DataGridView? daten, DataGridView? summen, bool autoUpdateHeight) : this(daten, summen.AsSingleton(), autoUpdateHeight) { }
#pragma warning restore IDE0060 // Entfernen Sie nicht verwendete Parameter

    //--------------------------------------------------------
    /// <summary>
    /// Initialisiert alle Dgv (Daten und Summen) für Sync.
    /// </summary>
    /// <param name="daten">Kann null sein, <see cref="DgvDaten"/> wird nicht gesetzt</param>
    /// <param name="summen">Kann null sein, <see cref="DgvSummen"/> wird nicht gesetzt.</param>
    //--------------------------------------------------------
    public DgvSyncHorizontally(DataGridView? daten, IEnumerable<DataGridView?>? summen, bool autoUpdateHeight) {

        // The main grid must be set first, because InitSummen copies its columns and row header
        // visibility.
        DgvDaten = daten;

        // Passing null for summen leaves the list empty. Total grids can still be added later with
        // AddSummen and InitSummen.
        if (summen != null)
            InitSummen(autoUpdateHeight, AddSummen(summen));

        // Sets the starting width once, because no SizeChanged event has been raised yet.
        if (IsSet(mDaten))
            OnSizeChanged(mDaten, EventArgs.Empty);

    }

    //--------------------------------------------------------
    /// <summary>
    /// Hängt eigene Eventhandler in alle <see cref="DgvSummen"/>.
    /// </summary>
    /// <remarks>
    /// Wird im Konstruktor aufgerufen, wenn eine oder mehrere summen übergeben werden.
    /// Kann auch nachträglich aufgerufen werden, wenn <see cref="AddSummen"/> ausgeführt wurde.
    /// </remarks>
    /// <param name="autoUpdateHeight">Wenn true, werden Änderungen an den Summen-Instanzen 
    /// verfolgt, und <see cref="UpdateSumHeight()"/> bei Änderungen ausgelöst.</param>
    //--------------------------------------------------------
    public void InitSummen(bool autoUpdateHeight) => InitSummen(autoUpdateHeight, mSummen);

    //--------------------------------------------------------
    /// <summary>
    /// Wie <see cref="InitSummen(bool)"/>, nimmt aber eine Liste an Summenbereichen (die im Konstruktor ermittelt werden)
    /// die initialisiert werden sollen.
    /// </summary>
    //--------------------------------------------------------
    public void InitSummen(bool autoUpdateHeight, IEnumerable<DataGridViewInfo>? summen) {
        if (summen == null)
            return;

        // Calling this twice for the same grid clones the columns a second time, because nothing
        // here checks what is already there.
        foreach (var sum in summen) {
            if (IsSet(sum)) {
                if (IsSet(mDaten)) {
                    foreach (var col in mDaten.DataGridView.Columns.Cast<DataGridViewColumn>()) {
                        if (col.Clone() is DataGridViewColumn clone) {
                            // Total columns never size themselves; their width only comes from the
                            // main grid's columns (see OnColumnWidthChanged).
                            clone.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            clone.ReadOnly     = true;
                            clone.Width        = col.Width;
                            // Each clone is inserted at the same index as its source column. All
                            // the column handlers find the matching total column by
                            // e.Column.Index, so the indexes of both grids must stay equal.
                            sum.DataGridView.Columns.Insert(col.Index, clone);
                        }
                    }

                    // Only visibility is copied here; the row header width follows through
                    // RowHeadersWidthChanged.
                    sum.DataGridView.RowHeadersVisible = mDaten.DataGridView.RowHeadersVisible;
                }

                sum.DataGridView.ColumnHeadersVisible = false;
                // A row is only added when there are columns, because a DataGridView without
                // columns cannot take rows. A grid without columns gets its row later in
                // OnColumnAdded.
                if (sum.DataGridView.ColumnCount > 0)
                    sum.DataGridView.Rows.Add();

                // Selection colours equal the normal colours, so a selected total cell looks the
                // same as an unselected one.
                sum.DataGridView.DefaultCellStyle.SelectionBackColor = sum.DataGridView.DefaultCellStyle.BackColor;
                sum.DataGridView.DefaultCellStyle.SelectionForeColor = sum.DataGridView.DefaultCellStyle.ForeColor;

                // Only hooked when asked for. DisposeSummenInfo unhooks it in every case, which
                // does nothing if it was never hooked.
                if (autoUpdateHeight) 
                    sum.DataGridView.DataSourceChanged += OnDataSourceChanged;
            }
        }
    }

    //---------------------------------------------------------
    /// <summary>Stellt die Höhe der Summen DGVs ein, KANN NUR BEI SICHTBAREN DGVs KORREKT AUSGEFÜHRT WERDEN.</summary>
    //---------------------------------------------------------
    protected virtual void OnDataSourceChanged(object? sender, EventArgs e) => UpdateSumHeight();

    //--------------------------------------------------------
    /// <summary>
    /// Hängt alle Event-Handler in <see cref="DgvDaten"/> ein. 
    /// Kann zur internen Verwendung überschreiben werden, um andere / zusätzliche Event einzuhängen.
    /// </summary>
    //--------------------------------------------------------
    protected virtual void Attach() {
        if (!IsSet(mDaten))
            return;

        if (mDaten == null)
            return;

        mDaten.DataGridView.Scroll               += OnScrollDaten;
        mDaten.DataGridView.ColumnAdded          += OnColumnAdded;
        mDaten.DataGridView.ColumnRemoved        += OnColumnRemoved;
        mDaten.DataGridView.ColumnWidthChanged   += OnColumnWidthChanged;
        mDaten.DataGridView.ColumnDisplayIndexChanged += OnColumnDisplayIndexChanged;
        mDaten.DataGridView.ColumnStateChanged   += OnColumnStateChanged;
        mDaten.DataGridView.RowHeadersWidthChanged += OnRowHeadersWidthChanged;

        // Width changes of the main grid and the showing or hiding of its vertical scroll bar both
        // lead to the same width update.
        mDaten.DataGridView.SizeChanged          += OnSizeChanged;

        // If there is no vertical scroll bar, only SizeChanged is used.
        if (mDaten.VScrollBar != null) {
            mDaten.VScrollBar.VisibleChanged     += OnSizeChanged;
        }
    }

    //--------------------------------------------------------
    /// <summary>
    /// Trennt alle Event-Handler in <see cref="DgvDaten"/>. 
    /// Kann zur internen Verwendung überschreiben werden, um andere / zusätzliche Event auszuhängen.
    /// </summary>
    //--------------------------------------------------------
    protected virtual void Detach() {
        if (!IsSet(mDaten))
            return;

        if (mDaten == null)
            return;

        // Must stay in step with Attach. Any handler left hooked here keeps this instance
        // reachable from the main grid.
        mDaten.DataGridView.Scroll               -= OnScrollDaten;
        mDaten.DataGridView.ColumnAdded          -= OnColumnAdded;
        mDaten.DataGridView.ColumnRemoved        -= OnColumnRemoved;
        mDaten.DataGridView.ColumnWidthChanged   -= OnColumnWidthChanged;
        mDaten.DataGridView.ColumnDisplayIndexChanged -= OnColumnDisplayIndexChanged;
        mDaten.DataGridView.ColumnStateChanged   -= OnColumnStateChanged;
        mDaten.DataGridView.RowHeadersWidthChanged -= OnRowHeadersWidthChanged;

        mDaten.DataGridView.SizeChanged          -= OnSizeChanged;

        if (mDaten.VScrollBar != null) {
            mDaten.VScrollBar.VisibleChanged     -= OnSizeChanged;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnSizeChanged(object?, EventArgs, IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------
    protected virtual void OnSizeChanged(object? sender, EventArgs e){
        OnSizeChanged(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Macht die Breite von <see cref="DataGridView.Width"/> aller SummenDGVs so breit wie <see cref="DgvDaten">Haupt-DGV</see>. 
    /// Bzw passt Sum-Width auf Main-Width - Main-VScrollbar.Width.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>Haupt-DGV <see cref="DataGridView.SizeChanged"/></description></item>
    /// <item><description>Haupt-VScrollBar <see cref="ScrollBar.VisibleChanged"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnSizeChanged(object? sender, EventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        // Runs with an empty list too, and then changes nothing.
        if (summen == null || mDaten == null)
            return;

        // Total grids span the main grid minus its visible vertical scroll bar. Example: main
        // width 800, scroll bar 17 wide and visible, gives 783; with the scroll bar hidden, 800.
        int w = mDaten.DataGridView.Width;

        if (mDaten.VScrollBar != null && mDaten.VScrollBar.Visible)
            w -= mDaten.VScrollBar.Width;

        foreach (var sDgv in summen) {
            if (IsSet(sDgv)) 
                sDgv.DataGridView.Width = w;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnScrollSummen(object?, ScrollEventArgs, IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------
    protected virtual void OnScrollSummen(object? sender, ScrollEventArgs e) {
        OnScrollSummen(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Synchronisiert alle <paramref name="summen"/> mit dem ausgelösten Event.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>Summen-DataGridView <see cref="DataGridView.Scroll"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnScrollSummen(object? sender, ScrollEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten) || summen == null)
            return;

        // Ignores Scroll events that this instance causes itself while it sets offsets.
        if (SuspendSummenToDataScrollUpdate)
            return;

        if (e == null)
            return;

        // Vertical scrolling of a total grid stays local and is not passed on.
        if (e.ScrollOrientation != ScrollOrientation.HorizontalScroll)
            return;

        if (sender is not DataGridView dgv)
            return;

        // DataDGV synchronisieren, falls der Benutzer einen SummenDGV scollt
        try {
            // Setting the main grid's offset can raise its own Scroll event, which then runs
            // OnScrollDaten and updates the total grids from the main grid. The loop below brings
            // them in line either way.
            if (mDaten.DataGridView.Visible)
                mDaten.DataGridView.HorizontalScrollingOffset = dgv.HorizontalScrollingOffset;
        } catch (Exception ex) {
            log.Warn(ex.Message, ex);
            System.Diagnostics.Trace.WriteLine(ex.Message + "\n" + ex.StackTrace);
        }

        // While set, the Scroll events raised by the offset changes below return early in
        // OnScrollSummen. Without it, each total grid would push its offset back to the others
        // again.
        SuspendSummenToDataScrollUpdate = true;
        try {
            // The grid that raised the event is skipped because it already has the target offset.
            foreach (var sDgv in from i in summen where i.DataGridView != dgv select i) {
                if (IsSet(sDgv)) {
                    try {
                        if (sDgv.DataGridView.Visible)
                            sDgv.DataGridView.HorizontalScrollingOffset = dgv.HorizontalScrollingOffset;
                    } catch(Exception ex) {
                        log.Warn(ex.Message, ex);
                        System.Diagnostics.Trace.WriteLine(ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnScrollDaten(object?, ScrollEventArgs, IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------    
    protected virtual void OnScrollDaten(object? sender, ScrollEventArgs e) {
        OnScrollDaten(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Synchronisiert alle <paramref name="summen"/> mit dem ausgelösten Event.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.Scroll"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnScrollDaten(object? sender, ScrollEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten) || summen == null)
            return;

        if (e == null)
            return;

        if (e.ScrollOrientation != ScrollOrientation.HorizontalScroll)
            return;

        // Setting a total grid's offset raises its Scroll event. The flag makes OnScrollSummen
        // ignore it so it does not write back to the main grid.
        SuspendSummenToDataScrollUpdate = true;
        try {
            foreach (var sDgv in summen) {
                if (IsSet(sDgv)) {
                    try {
                        // Hidden total grids are skipped. Each failure is logged on its own, so
                        // one failing grid does not stop the rest.
                        if (sDgv.DataGridView.Visible)
                            sDgv.DataGridView.HorizontalScrollingOffset = mDaten.DataGridView.HorizontalScrollingOffset;
                    } catch(Exception ex) {
                        log.Warn(ex.Message, ex);
                        System.Diagnostics.Trace.WriteLine(ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnColumnAdded(object?, DataGridViewColumnEventArgs, IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------    
    protected virtual void OnColumnAdded(object? sender, DataGridViewColumnEventArgs e) {
        OnColumnAdded(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Fügt der im Event gegebenen <paramref name="e"/> Spalte in alle <paramref name="summen"/> ebenfalls hinzu.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.ColumnAdded"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnColumnAdded(object? sender, DataGridViewColumnEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten))
            return;

        if (e == null)
            return;

        // The flag is set during column changes because changing columns can scroll the total
        // grids.
        SuspendSummenToDataScrollUpdate = true;
        try {
            if (summen != null) {
                foreach (var sDgv in summen) {
                    if (IsSet(sDgv)) {
                        if (e.Column.Clone() is DataGridViewColumn clone) 
                            sDgv.DataGridView.Columns.Insert(e.Column.Index, clone);
   
                        // Adds the single total row once the grid has columns. A grid that already
                        // has exactly one row keeps it.
                        if (sDgv.DataGridView.Rows.Count != 1 && sDgv.DataGridView.Columns.Count != 0)
                            sDgv.DataGridView.Rows.Add();

                        // Height becomes the first row plus the header if shown. Unlike
                        // UpdateSumHeight, no extra pixels are added here.
                        sDgv.DataGridView.Height = sDgv.DataGridView.Rows[0].Height;

                        if (sDgv.DataGridView.ColumnHeadersVisible)
                            sDgv.DataGridView.Height += sDgv.DataGridView.ColumnHeadersHeight;
                    }
                }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnColumnRemoved(object?, DataGridViewColumnEventArgs, IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------    
    protected virtual void OnColumnRemoved(object? sender, DataGridViewColumnEventArgs e) {
        OnColumnRemoved(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Entfernt die im Event gegebenen <paramref name="e"/> Spalte in alle <paramref name="summen"/> 
    /// und ruft nach <see cref="OnScrollDaten(object?, ScrollEventArgs, IEnumerable{DataGridViewInfo}?)"/> 
    /// mit einem <see cref="ScrollOrientation.HorizontalScroll"/>-Event auf.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.ColumnRemoved"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnColumnRemoved(object? sender, DataGridViewColumnEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten))
            return;

        if (e == null)
            return;

        SuspendSummenToDataScrollUpdate = true;
        try {
            if (summen != null) {
                foreach (var sDgv in summen) {
                    if (IsSet(sDgv)) {
                        // e.Column.Index is already -1 here, so the removed position is the first
                        // index where the total grid no longer matches the main grid.
                        int idx = 0;
                        while (idx < mDaten.DataGridView.Columns.Count && idx < sDgv.DataGridView.Columns.Count
                               && sDgv.DataGridView.Columns[idx].Name == mDaten.DataGridView.Columns[idx].Name)
                            idx++;
                        if (idx < sDgv.DataGridView.Columns.Count && sDgv.DataGridView.Columns.Count > mDaten.DataGridView.Columns.Count)
                            sDgv.DataGridView.Columns.RemoveAt(idx);
                    }
                    }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }

        // Muss Scroll nachgezogen werden, da möglicherweise die der Grid ohne diese Spalte nicht soweit gescrollt werden kann
        OnScrollDaten(sender, new(ScrollEventType.EndScroll, 0, ScrollOrientation.HorizontalScroll), summen);
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnRowHeadersWidthChanged(object?, EventArgs,IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------
    protected virtual void OnRowHeadersWidthChanged(object? sender, EventArgs e) {
        OnRowHeadersWidthChanged(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Passt die Breiten der RowHeader der <paramref name="summen"/> anhand des Events an.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.RowHeadersWidthChanged"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnRowHeadersWidthChanged(object? sender, EventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten))
            return;

        SuspendSummenToDataScrollUpdate = true;
        try {
            if (summen != null) {
                foreach (DataGridViewInfo sDgv in summen) {
                    // Total row headers always take the main grid's width, also when the total
                    // grid changed it itself.
                    if (IsSet(sDgv)) 
                        sDgv.DataGridView.RowHeadersWidth = mDaten.DataGridView.RowHeadersWidth;
                }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnColumnWidthChanged(object?, DataGridViewColumnEventArgs,IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------
    protected virtual void OnColumnWidthChanged(object? sender, DataGridViewColumnEventArgs e) {
        OnColumnWidthChanged(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Passt die Breiten der Spalten der <paramref name="summen"/> anhand des Events an.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.ColumnWidthChanged"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnColumnWidthChanged(object? sender, DataGridViewColumnEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten))
            return;

        if (e == null)
            return;

        SuspendSummenToDataScrollUpdate = true;
        try {
            if (summen != null) {
                foreach (var sDgv in summen) {
                    if (IsSet(sDgv))
                        if (e.Column.Index < sDgv.DataGridView.Columns.Count)
                            sDgv.DataGridView.Columns[e.Column.Index].Width = e.Column.Width;
                }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnColumnStateChanged(object?, DataGridViewColumnStateChangedEventArgs,IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------
    protected virtual void OnColumnStateChanged(object? sender, DataGridViewColumnStateChangedEventArgs e) {
        OnColumnStateChanged(sender, e, mSummen);
    }
        
    //-----------------------------------------------------------
    /// <summary>
    /// Passt die Sichtbarkeit der Spalten der <paramref name="summen"/> anhand des Events an.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.ColumnStateChanged"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnColumnStateChanged(object? sender, DataGridViewColumnStateChangedEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten))
            return;

        if (e == null)
            return;

        SuspendSummenToDataScrollUpdate = true;
        try {
            if (summen != null) {
                foreach (var sDgv in summen) {
                    if (IsSet(sDgv))
                        if (e.Column.Index < sDgv.DataGridView.Columns.Count)
                            sDgv.DataGridView.Columns[e.Column.Index].Visible = e.Column.Visible;
                }
            }

        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="OnColumnDisplayIndexChanged(object?, DataGridViewColumnEventArgs,IEnumerable{DataGridViewInfo}?)"/>
    //-----------------------------------------------------------
    protected virtual void OnColumnDisplayIndexChanged(object? sender, DataGridViewColumnEventArgs e) {
        OnColumnDisplayIndexChanged(sender, e, mSummen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Passt die Display-Indexe der Spalten der <paramref name="summen"/> anhand des Events an.
    /// </summary>
    /// <remarks>
    /// Reagiert auf die Events:
    /// <list type="bullet">
    /// <item><description>DataGridView <see cref="DataGridView.ColumnDisplayIndexChanged"/></description></item>
    /// </list>
    /// </remarks>
    //-----------------------------------------------------------
    protected virtual void OnColumnDisplayIndexChanged(object? sender, DataGridViewColumnEventArgs e, IEnumerable<DataGridViewInfo>? summen) {
        if (!IsSet(mDaten))
            return;

        if (e == null)
            return;


        SuspendSummenToDataScrollUpdate = true;
        try {
            if (summen != null) {
                foreach (var sDgv in summen) {
                    if (IsSet(sDgv))
                        if (e.Column.Index < sDgv.DataGridView.Columns.Count)
                            sDgv.DataGridView.Columns[e.Column.Index].DisplayIndex = e.Column.DisplayIndex;
                }
            }
        } finally {
            SuspendSummenToDataScrollUpdate = false;
        }

        // Muss Scroll nachgezogen werden, da sich durch die neue Spaltenreihenfolge die Scroll-Position ändern kann
        OnScrollDaten(sender, new(ScrollEventType.EndScroll, 0, ScrollOrientation.HorizontalScroll), summen);
    }

    //-----------------------------------------------------------
    /// <summary>
    /// Alle Event-Handler müssen im Dispose von <see cref="DgvDaten"/> ausgehängt werden!
    /// </summary>
    //-----------------------------------------------------------
    protected virtual void Dispose(bool disposing) {
        // A second call, or a call from a finalizer path, does nothing.
        if (isDisposed || !disposing) 
            return;

        // Setting null goes through the setter, which unhooks all handlers of the main grid.
        DgvDaten = null;
        // Total grids are not disposed here; only their handlers are removed, and the list is
        // cleared.
        foreach(var sum in mSummen) 
            DisposeSummenInfo(sum);

        mSummen  = ImmutableArray<DataGridViewInfo>.Empty;

        isDisposed = true;
    }

    //-----------------------------------------------------------
    /// <inheritdoc cref="Dispose(bool)"/>
    //-----------------------------------------------------------
    public void Dispose() {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

}
//======================================================================
