using System.Windows.Forms;


internal class Module1 {

    /// <summary>
    /// Empty body, so calling it has no effect.
    /// </summary>
    static void ex() { }

}
