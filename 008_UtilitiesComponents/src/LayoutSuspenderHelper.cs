/*
 * Extension methods that create LayoutSuspender objects for a single control, for a sequence of
 * controls, or for a control and its descendants. The sequence and tree variants return a
 * DisposablesList that disposes every suspender and then clears itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utilities.Components
{
	public static class LayoutSuspenderHelper
	{
		public static LayoutSuspender CreateLayoutSuspender(this Control control,
									 bool performLayout = false,
									 bool callBeginAndEndInit = false)
		{
			return new LayoutSuspender(control, performLayout, callBeginAndEndInit);
		}

		/// <summary>Erstellt eine sortierte Liste t, für unterschiedliche Controls, controls sollte auch sortiert sein (1. Parent(letzter Eintrag))</summary>
		public static DisposablesList<LayoutSuspender> CreateLayoutSuspenders(
													   this IEnumerable<Control> controls,
													   bool performLayout = false,
													   bool callBeginAndEndInit = false)
		{
			if (controls == null)
				throw new ArgumentNullException(nameof(controls));

			DisposablesList<LayoutSuspender> liste = new DisposablesList<LayoutSuspender>(clearOnDispose: true);

			foreach (var ctrl in controls)
			{
				liste.Add(ctrl.CreateLayoutSuspender(performLayout, callBeginAndEndInit));
			}
			// Reversing makes disposal run opposite to creation order, so the controls listed last
			// resume layout first.
			liste.Reverse();
			return liste;
		}

		public static DisposablesList<LayoutSuspender> CreateRecursiveLayoutSuspender(
													   this Control control,
													   bool performLayout = false,
													   bool callBeginAndEndInit = false,
													   int maxDepth = 50,
													   DisposablesList<LayoutSuspender> liste = null)
		{
			if (control == null)
				throw new ArgumentNullException(nameof(control));

			if (liste == null)
				liste = new DisposablesList<LayoutSuspender>(clearOnDispose: true);

			liste.Add(new LayoutSuspender(control, performLayout, callBeginAndEndInit));

			// Depth counts down per level: at maxDepth 0 the control itself is still suspended but
			// its children are not. The list stays in parent-before-child order, so disposal
			// resumes parents before their children.
			if (control.Controls.Count > 0 && maxDepth > 0)
			{
				foreach (Control subCtrl in control.Controls)
				{
					CreateRecursiveLayoutSuspender(
						 subCtrl,
						 performLayout,
						 callBeginAndEndInit,
						 maxDepth - 1,
						 liste);
				}
			}

			return liste;
		}
	}
}
