/*
 * Shows a titled message panel in place of a chart. The constructor fills the two text blocks, and
 * GetChart wraps the control in a Section with a black border and a 10-unit top margin.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Reports.Charts
{
  /// <summary>
  /// User control with no chart defined
  /// </summary>
  public partial class BaseChartNoChart : Grid
  {
    public BaseChartNoChart(string chartTitle, string modelTitle)
    {
      InitializeComponent();

      this.txtTitle.Text = chartTitle;
      this.txtModelTitle.Text = modelTitle;
    }

    public Section GetChart()
    {
      // The control itself becomes the container's child, so each instance is placed in one
      // section.
      var box = new BlockUIContainer();
      box.Child = this;

      Section section = new Section
      {
        Margin = new Thickness(0, 10, 0, 0),
        BorderBrush = Brushes.Black,
        BorderThickness = new Thickness(1),
        Blocks = { box }
      };

      return section;
    }

  }
}
