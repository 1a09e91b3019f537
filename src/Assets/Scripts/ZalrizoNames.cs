/// <summary>
/// Lays out the names as uppercase text in two columns under the template's parent, cloning the
/// template for each later name and using it for the first, then sets MenuScroller.topDiff from the
/// row count.
/// </summary>
public class ZalrizoNames : UnityEngine.MonoBehaviour {
    public tk2dTextMesh first;
    public UnityEngine.GameObject zalrizo;
    private string[] names = new string[]{"Ryan Holt", "Owen Prescott", "Leo Marsh", "Carl Denton", "Nina Rowe", "Victor Lane", "Paul Ashby", "Henry Cole", "Grant Pike", "Simon Farrell", "Irene Vasquez", "Colin Hart", "Ross Tully", "Kevin Brand"};
    private void Awake() {
        UnityEngine.Transform firstTransform = first.transform;
        for (int i = 1; i < names.Length; i++) {
            tk2dTextMesh copy = UnityEngine.Object.Instantiate<tk2dTextMesh>(first);
            copy.text = names[i].ToUpper();
            copy.Commit();
            UnityEngine.Transform copyTransform = copy.transform;
            copyTransform.parent = firstTransform.parent;
            copyTransform.localPosition = firstTransform.localPosition;
            // Odd indices shift 250 right and each pair drops a 70-high row, so i=3 lands at (250,
            // -70).
            copyTransform.Translate(i % 2 == 1 ? 250f : 0f, -(i / 2) * 70f, 0f);
        }
        first.text = names[0].ToUpper();
        first.Commit();
        // With 14 names this gives (15/2)*70 = 490, seven rows.
        base.GetComponent<MenuScroller>().topDiff = (names.Length + 1) / 2 * 70;
    }
    public void clickInfo() {
    }
}
