/*
 * Lists ad placements: a custom spot, or the top or bottom of the screen.
 */
namespace AudienceNetwork {
  public enum AdPosition {
    CUSTOM = 0,
    TOP = 1,
    BOTTOM = 2,
  }
}
