/*
 * Holds one visual state of a mimic element: its image, a drawing colour (black by default),
 * default discrete flags (empty when none are given) and the discretes that select it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace IED.MimicDiagram
{
  public class State
  {
    public static readonly int MaxDiscreteCount = 8;

    public Image Image { get; }
    public Color Color { get; set; } = Color.Black;
      public bool[] DiscreteDefaults { get; }
    public HashSet<Discrete> Discretes { get; }

    public State(Image image, bool[] discreteDefaults = null)
    {
      Image = image;
      DiscreteDefaults = discreteDefaults ?? new bool[0];
      Discretes = new HashSet<Discrete>();
    }
  }
}
