/*
 * Holds the display title of a research goal.
 */
namespace QuateRel.Researches {
  public class ResearchGoal {
    public DisplayString Title { get; set; }
  }
}
