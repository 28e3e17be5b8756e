/// <summary>
/// The saved progress: 0 high score, 1 hourglasses, 2 sonars, 3 hearts.
/// </summary>
public static class CloudVariables
{
    public static int[] Variables = new int[4];
}
