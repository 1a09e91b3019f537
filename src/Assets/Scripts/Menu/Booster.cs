/*
 * Draws a fill bar as a single quad mesh whose right edge and texture coordinates stretch with a
 * fill fraction, and animates that fraction toward a target across several levels. startFillAnim
 * sets the target, but Update only advances while both boosting and started are true, and started
 * is cleared there, so some other code must set it. Each time the bar passes full, the level
 * counts up, the bar restarts from empty and the label shows the next level. Start must run before
 * setFill, since setFill writes into the mesh it fetches.
 */
using UnityEngine;

public class Booster : MonoBehaviour {
  public const float sizeX = 541;
  public const float sizeY = 100;
  public AudioPlayer audioPlayer;
  float targetFract;
  float aktualFract;
  public Color color;
  public tk2dTextMesh text;
  Mesh mesh;
  public bool boosting;
  public bool started;
  float toStart;
  int aktualLevel;
  int targetLevel;
  public float speed = 0.1f;

  /// <summary>
  /// Quad corners in the order bottom-left, top-left, bottom-right, top-right, matching the
  /// vertices below.
  /// </summary>
  Vector2[] uvs = new Vector2[] {
    new Vector2 (0,0),
    new Vector2 (0,  50f/64f),
    new Vector2 (0.9375f,0),
    new Vector2 (0.9375f,50f/64f),};
  Vector3[] vertices = new Vector3[] {
    new Vector3 (-270.5f, -50f, 0),
    new Vector3 (-270.5f, 50f, 0),
    new Vector3 (270.5f, -50f, 0),
    new Vector3 (270.5f, 50f, 0),};

  void Start () {
    mesh = GetComponent<MeshFilter>().mesh;
    mesh.Clear();
    mesh.vertices = vertices;
    mesh.uv = uvs;
    // Two triangles (0,3,1) and (2,3,0) that together cover the quad.
    mesh.triangles = new int[] { 0, 3, 1, 2, 3, 0 };
    mesh.colors = new Color[] { color, color, color, color };
    aktualFract = 1;
    aktualLevel = 0;
  }

  /// <summary>
  /// Spawns up to 75 crash effects at the label from the shared pool, stopping early if the pool
  /// runs out.
  /// </summary>
  public void fillLastLevelToFill() {
    for (int i = 0; i < 75; i++) {
      if (GridManager.crashPool.Count > 0) {
        CrashScript crash = GridManager.crashPool.Pop();
        crash.startCrash(text.transform.position.x, text.transform.position.y, text.transform.position.z-0.2f, true, Random.Range(0, 300)/1000f, false, 1, 10);
      }
    }
    audioPlayer.playPixelwall();
  }

  public void resetFill() {
    setFill(0, 0);
    boosting = false;
    started = false;
  }

  public void setFill(float fract, int level) {
    // Scales U to fill the texture width, e.g. fract 0.5 gives 0.5*541/1024 ≈ 0.264.
    uvs[2].x = fract * sizeX/1024f;
    uvs[3].x = fract * sizeX/1024f;
    mesh.uv = uvs;
    // Moves only the right edge: fract 0 collapses the quad onto x = -270.5, fract 1 puts it at
    // 270.5.
    vertices[2].x = sizeX * fract -270.5f;
    vertices[3].x = sizeX * fract - 270.5f;
    mesh.vertices = vertices;
    aktualFract = fract;
    aktualLevel = level;
  }

  public void startFillAnim(float target, int level) {
    targetFract = target;
    boosting = true;
    started = false;
    targetLevel = level;
  }

  void Update() {
    if (boosting && started) {
      if (toStart > 0) {
        toStart -= Time.deltaTime;
        return;
      } else if (aktualFract == 1 && (targetFract < aktualFract || aktualLevel < targetLevel)) {
        setFill(0, aktualLevel);
        int level = aktualLevel + 1;
        // Clamps the shown level number to the count of level limits.
        if (level > PixelWallMenu.limitToPassLevel.Length) {
          level = PixelWallMenu.limitToPassLevel.Length;
        }
        text.text = string.Format(Language.Get("PIXEL_WALL_NUM"), level);
        text.Commit();
        return;
      }
      if (aktualFract > targetFract || aktualLevel < targetLevel) {
        float newFract = aktualFract + Time.deltaTime * speed;
        // On passing full, the level counts up and the bar holds at 1 until the restart branch
        // above.
        if (newFract > 1) {
          if (aktualLevel >= targetLevel - 1) fillLastLevelToFill();
          aktualLevel += 1;
          newFract = 1;
        }
        setFill(newFract, aktualLevel);
      } else {
        float newFract = aktualFract + Time.deltaTime * speed;
        // Stops exactly on the target, e.g. at 0.5, rather than overshooting.
        if (newFract >= targetFract) {
          newFract = targetFract;
          boosting = false;
          if (targetLevel == PixelWallMenu.limitToPassLevel.Length && aktualFract == 1) {
            fillLastLevelToFill();
          }
        }
        setFill(newFract, aktualLevel);
      }
    }
  }
}
