/*
 * Names the stages a progress report can be in; ProgressIndicators falls back to Running.
 */
namespace Utilities.Threading
{
   public enum ProgressStage
   {
      Running,
      Finished,
      Canceled,
      Start,
      End
   }
}
