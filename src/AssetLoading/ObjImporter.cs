using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Rendering;

namespace QuateRel.AssetLoading {
  /// <summary>
  /// Reads a Wavefront ".obj" file into a single-submesh Mesh. Only geometry is read: "v"
  /// positions, "vt" texture coordinates (the palette UVs), "vn" normals and "f" faces; other
  /// statements (objects, groups, materials, smoothing) are skipped. Coordinates are taken as
  /// written. Each distinct position/uv/normal triple of a face corner becomes one mesh vertex,
  /// polygons are split into a triangle fan from their first corner, and negative indices count
  /// back from the last element read so far. Without normals in the file they are computed.
  /// </summary>
  public static class ObjImporter {
    public static Mesh ImportFile(string path) {
      using (var reader = new StreamReader(path)) {
        return Import(reader, path);
      }
    }

    private static Mesh Import(TextReader reader, string path) {
      var positions = new List<Vector3>();
      var uvs = new List<Vector2>();
      var normals = new List<Vector3>();

      var vertices = new List<Vector3>();
      var meshUVs = new List<Vector2>();
      var meshNormals = new List<Vector3>();
      var triangles = new List<int>();
      var cornerToVertex = new Dictionary<(int, int, int), int>();
      var faceCorners = new List<int>();
      var hasNormals = false;

      string line;
      var lineNumber = 0;
      while ((line = reader.ReadLine()) != null) {
        lineNumber++;
        var comment = line.IndexOf('#');
        if (comment >= 0) {
          line = line.Substring(0, comment);
        }

        var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) {
          continue;
        }

        switch (parts[0]) {
          case "v":
            positions.Add(new Vector3(ParseFloat(parts, 1, path, lineNumber), ParseFloat(parts, 2, path, lineNumber), ParseFloat(parts, 3, path, lineNumber)));
            break;
          case "vt":
            uvs.Add(new Vector2(ParseFloat(parts, 1, path, lineNumber), parts.Length > 2 ? ParseFloat(parts, 2, path, lineNumber) : 0f));
            break;
          case "vn":
            normals.Add(new Vector3(ParseFloat(parts, 1, path, lineNumber), ParseFloat(parts, 2, path, lineNumber), ParseFloat(parts, 3, path, lineNumber)));
            break;
          case "f":
            if (parts.Length < 4) {
              throw new AssetMalformedException($"Face with fewer than 3 corners in {path}, line {lineNumber}.");
            }

            faceCorners.Clear();
            for (var i = 1; i < parts.Length; i++) {
              var indices = parts[i].Split('/');
              var positionIndex = ResolveIndex(indices[0], positions.Count, path, lineNumber);
              var uvIndex = indices.Length > 1 && indices[1].Length > 0 ? ResolveIndex(indices[1], uvs.Count, path, lineNumber) : -1;
              var normalIndex = indices.Length > 2 && indices[2].Length > 0 ? ResolveIndex(indices[2], normals.Count, path, lineNumber) : -1;

              var key = (positionIndex, uvIndex, normalIndex);
              if (!cornerToVertex.TryGetValue(key, out var vertex)) {
                vertex = vertices.Count;
                cornerToVertex.Add(key, vertex);
                vertices.Add(positions[positionIndex]);
                meshUVs.Add(uvIndex >= 0 ? uvs[uvIndex] : Vector2.zero);
                meshNormals.Add(normalIndex >= 0 ? normals[normalIndex] : Vector3.zero);
                hasNormals |= normalIndex >= 0;
              }

              faceCorners.Add(vertex);
            }

            for (var i = 1; i < faceCorners.Count - 1; i++) {
              triangles.Add(faceCorners[0]);
              triangles.Add(faceCorners[i]);
              triangles.Add(faceCorners[i + 1]);
            }

            break;
        }
      }

      var mesh = new Mesh();
      // 16-bit indices address at most 65535 vertices.
      mesh.indexFormat = vertices.Count > ushort.MaxValue ? IndexFormat.UInt32 : IndexFormat.UInt16;
      mesh.SetVertices(vertices);
      mesh.SetUVs(0, meshUVs);
      mesh.SetTriangles(triangles, 0);
      if (hasNormals) {
        mesh.SetNormals(meshNormals);
      } else {
        mesh.RecalculateNormals();
      }

      mesh.RecalculateBounds();
      return mesh;
    }

    private static float ParseFloat(string[] parts, int index, string path, int lineNumber) {
      if (index >= parts.Length || !float.TryParse(parts[index], NumberStyles.Float, CultureInfo.InvariantCulture, out var value)) {
        throw new AssetMalformedException($"Malformed number in {path}, line {lineNumber}.");
      }

      return value;
    }

    /// <summary>
    /// OBJ indices start at 1; a negative index counts back from the end, -1 being the last
    /// element read so far.
    /// </summary>
    private static int ResolveIndex(string text, int count, string path, int lineNumber) {
      if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index) || index == 0) {
        throw new AssetMalformedException($"Malformed index in {path}, line {lineNumber}.");
      }

      var resolved = index > 0 ? index - 1 : count + index;
      if (resolved < 0 || resolved >= count) {
        throw new AssetMalformedException($"Index out of range in {path}, line {lineNumber}.");
      }

      return resolved;
    }
  }
}
