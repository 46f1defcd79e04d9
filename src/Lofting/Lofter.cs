/*
 * Builds one mesh by repeating ingredient meshes along a curve. For each ingredient, Loft makes
 * about curve length divided by ingredient length repeats. It either bends the vertices along the
 * curve (Bend, Loft, LoftUnoptimized) or places rigid copies at evenly spaced points (Instance);
 * any other mode adds nothing. The loft modes take copies with their end faces trimmed from a
 * cache keyed by source mesh and trim mode. OnInitialize installs the factory that builds those
 * copies, so it must run before Loft.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.Lofting {
  public class Lofter : LazyManager<Lofter> {
    /// <summary>
    /// Values are built on demand by the ValueFactory set in OnInitialize; the entry for None is
    /// the source mesh itself.
    /// </summary>
    private readonly LazyDictionary2<Mesh, LofterTrimMode, Mesh> _meshCache = new LazyDictionary2<Mesh, LofterTrimMode, Mesh>();
    private const float TangentEqualityThreshold = 0.99999f;
    private Transform _cacheParent;

    public Mesh Loft(Curve curve, IList<LofterIngredient> ingredients) {
      using (var vertices = PooledList<Vector3>.Take()) {
        using (var normals = PooledList<Vector3>.Take()) {
          using (var uv = PooledList<Vector2>.Take()) {
            using (var indices = PooledList<int>.Take()) {
              foreach (var ingredient in (IEnumerable<LofterIngredient>) ingredients) {
                // Example: a curve of length 10 with an ingredient of length 3 gives 3.33, rounded
                // to 3 segments; a curve shorter than half the ingredient length still gets 1.
                var amount = Mathf.Max(Mathf.RoundToInt(curve.Length / ingredient.Length), 1);
                if (ingredient.Mode == LofterMode.Bend || ingredient.Mode == LofterMode.Loft || ingredient.Mode == LofterMode.LoftUnoptimized) {
                  float meshLength =  ingredient.Mesh.bounds.size.z;
                  var chunkStartIndex = 0;
                  for (var i = 0; i < amount; i++) {
                    // In Loft mode a segment is skipped while the tangents at its start and at the
                    // next two sample points all face nearly the same way, so straight runs merge
                    // into one longer chunk. The last segment is never skipped, so the final chunk
                    // always reaches the curve end.
                    if (ingredient.Mode == LofterMode.Loft && i != amount - 1) {
                      var curr = (i + 0) / (float) amount;
                      var next = (i + 1) / (float) amount;
                      var nextNext = (i + 2) / (float) amount;
                      var currTan = curve.EvaluateTangent(curr);
                      var nextTan = curve.EvaluateTangent(next);
                      var nextNextTan = curve.EvaluateTangent(nextNext);
                      var currNext = Vector3.Dot(currTan, nextTan);
                      var currNextNext = Vector3.Dot(currTan, nextNextTan);
                      if (currNext > TangentEqualityThreshold && currNextNext > TangentEqualityThreshold) {
                        continue;
                      }
                    }
                    var chunkScale = 1f;
                    if (ingredient.Mode == LofterMode.Loft || ingredient.Mode == LofterMode.LoftUnoptimized) {
                      // A Loft chunk is stretched over every segment since chunkStartIndex: with
                      // curve length 10, amount 5, chunkStartIndex 1, i 3 and mesh length 2, the
                      // span is 6 and the scale is 3. Bend keeps a scale of 1.
                      chunkScale = ((curve.Length / amount * (i - chunkStartIndex + 1)) / meshLength);
                    }
                    // This is the distance to the chunk midpoint, where mesh z 0 is placed: with
                    // the numbers above, (1 + 3 + 1) / 2 / 5 * 10 = 5, the centre of the span from
                    // 2 to 8.
                    var lengthMod = (chunkStartIndex + i + 1) / 2.0f / amount * curve.Length;
                    var trimMode = LofterTrimMode.None;
                    // Inner joints lose their facing end faces: every chunk but the first drops
                    // its start face, and every chunk but the last drops its end face. Bend keeps
                    // both faces.
                    if (ingredient.Mode == LofterMode.Loft || ingredient.Mode == LofterMode.LoftUnoptimized) {
                      if (chunkStartIndex != 0) {
                        trimMode |= LofterTrimMode.Start;
                      }
                      if (i != amount - 1) {
                        trimMode |= LofterTrimMode.End;
                      }
                    }
                    var mesh = _meshCache[ingredient.Mesh, trimMode];
                    var meshVertices = mesh.vertices;
                    var meshNormals = mesh.normals;
                    var meshUv = mesh.uv;
                    var chunkVertexOffset = vertices.Count;
                    for (var j = 0; j < meshVertices.Length; j++) {
                      var vertex = meshVertices[j];
                      var normal = meshNormals[j];
                      var texC = meshUv[j];
                      // The vertex z is turned into a curve parameter through its distance along
                      // the curve. InverseLerp clamps that parameter, so mesh parts reaching past
                      // the curve ends collapse onto the end points.
                      var t = Mathf.InverseLerp(0.0f, curve.Length, lengthMod + vertex.z * chunkScale);
                      var localTangent = (curve.EvaluateRoundedTangent(t).WithY(0f, true));
                      var localRotation = Quaternion.LookRotation(localTangent.normalized);
                      // x and y are placed in a frame turned toward the rounded tangent after
                      // WithY. z is left out because it has already moved the vertex along the
                      // curve.
                      vertices.Add(curve.EvaluateLocal(t) + localRotation * new Vector3(vertex.x, vertex.y, 0.0f));
                      normals.Add(localRotation * normal);
                      uv.Add(texC);
                    }

                    // Indices are shifted by the vertex count before this chunk, because all
                    // chunks share one vertex list.
                    foreach (var index in mesh.triangles) {
                      indices.Add(index + chunkVertexOffset);
                    }

                    chunkStartIndex = i + 1;
                  }
                }
                else if (ingredient.Mode == LofterMode.Instance) {
                  // Instance places unbent copies at segment midpoints, each rotated to face the
                  // curve tangent there; with amount 4, the parameters are 0.125, 0.375, 0.625 and
                  // 0.875.
                  for (var i = 0; i < amount; i++) {
                    var point = (i + 0.5f) / amount;
                    var pos = curve.EvaluateLocal(point);
                    var rot = Quaternion.LookRotation(curve.EvaluateTangent(point));
                    var meshVertices = ingredient.Mesh.vertices;
                    var meshNormals = ingredient.Mesh.normals;
                    var meshUv = ingredient.Mesh.uv;
                    var lastMeshVerticesLength = vertices.Count;
                    for (var j = 0; j < meshVertices.Length; j++) {
                      vertices.Add(rot * meshVertices[j] + pos);
                      normals.Add(rot * meshNormals[j]);
                      uv.Add(meshUv[j]);
                    }

                    foreach (var index in ingredient.Mesh.triangles) {
                      indices.Add(index + lastMeshVerticesLength);
                    }
                  }
                }
              }

              var resultMesh = new Mesh();
              resultMesh.SetVertices(vertices);
              resultMesh.SetNormals(normals);
              resultMesh.SetUVs(0, uv);
              resultMesh.SetTriangles(indices, 0);
              return resultMesh;
            }
          }
        }
      }
    }

    protected override void OnInitialize() {
      base.OnInitialize();
      
      _cacheParent = new GameObject("Cache").transform;
      _cacheParent.SetParent(Behaviour.transform);
      _cacheParent.gameObject.SetActive(false);

      // For any trim other than None, the factory copies the source's vertex data into a new mesh
      // and removes the faces that lie on the source's minimum z, maximum z, or both.
      _meshCache.ValueFactory = (source, trimMode) => {
        if (trimMode == LofterTrimMode.None) {
          return source;
        }

        var mesh = new Mesh {
          vertices = source.vertices,
          uv = source.uv,
          normals = source.normals,
          tangents = source.tangents,
          triangles = source.triangles,
        };

        if ((trimMode & LofterTrimMode.Start) == LofterTrimMode.Start) {
          Trim(mesh, source.bounds.min.z, 2);
        }

        if ((trimMode & LofterTrimMode.End) == LofterTrimMode.End) {
          Trim(mesh, source.bounds.max.z, 2);
        }

        // Each trimmed mesh also gets a child object with a MeshFilter and a MeshRenderer under
        // the inactive Cache parent, so it exists in the scene without being drawn.
        var go = new GameObject(source.name + " (" + trimMode + ")");
        go.transform.SetParent(_cacheParent, false);
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        go.AddComponent<MeshRenderer>().sharedMaterial = Manager<AssetLibrary>.Current.PaletteMaterial;

        return mesh;
      };
    }

    private void Displace(Mesh mesh) {
      var distortion = 0.01f;
      var vertices = mesh.vertices;
      for (var i = 0; i < vertices.Length; i++) {
        var x = (Random.value > 0.5f ? 1 : -1) * distortion;
        var y = (Random.value > 0.5f ? 1 : -1) * distortion;
        var z = (Random.value > 0.5f ? 1 : -1) * distortion;
        vertices[i] += new Vector3(x, y, z);
      }

      mesh.vertices = vertices;
    }

    /// <summary>
    /// Points each triangle index at the lowest-index vertex matching it in position, normal
    /// direction and UV. The inner loop runs downward, so the last match written is the lowest one.
    /// The vertex arrays are not shortened.
    /// </summary>
    private void RemoveDoubles(Mesh mesh) {
      var tolerance = 0.0001f;
      var vertices = mesh.vertices;
      var normals = mesh.normals;
      var uv = mesh.uv;
      var newVertexIndices = new int[vertices.Length];
      for (var i = 0; i < vertices.Length; i++) {
        newVertexIndices[i] = i;
        for (var j = vertices.Length - 1; j >= 0; j--) {
          if ((Vector3.Distance(vertices[i], vertices[j]) < tolerance) &&
              (Vector3.Dot(normals[i].normalized, normals[j].normalized) > 0.999f) && uv[i] == uv[j]) {
            newVertexIndices[i] = j;
          }
        }
      }

      var indices = mesh.triangles;
      for (var i = 0; i < indices.Length; i++) {
        indices[i] = newVertexIndices[indices[i]];
      }

      mesh.triangles = indices;
    }

    /// <summary>
    /// Drops every triangle whose three vertices all lie within 0.001 of value on the given axis,
    /// keeps the rest, and leaves the vertices in place. Example on z with value -1: a triangle at
    /// -1, -1, -1 is removed, while one at -1, -1, 0 stays.
    /// </summary>
    private void Trim(Mesh mesh, float value, int axisIndex) {
      var vertices = mesh.vertices;
      var indices = mesh.triangles;
      var indicesNew = new List<int>();
      for (var i = 0; i < indices.Length/3; i++) {
        var v0 = indices[i * 3];
        var v1 = indices[i * 3 + 1];
        var v2 = indices[i * 3 + 2];
        if (!(Mathf.Abs(vertices[v0][axisIndex] - value) < 0.001f) || !(Mathf.Abs(vertices[v1][axisIndex] - value) < 0.001f) || !(Mathf.Abs(vertices[v2][axisIndex] - value) < 0.001f)) {
          indicesNew.Add(v0);
          indicesNew.Add(v1);
          indicesNew.Add(v2);
        }
      }

      mesh.triangles = indicesNew.ToArray();
    }
  }
}
