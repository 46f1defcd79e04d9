/*
 * Checks the add, merge, set and remove patch commands. Each check parses a command object into a
 * new command, then applies it in place to a freshly parsed asset. Parse reads the Path and the
 * command's own fields, and Apply then edits every token that the JSONPath selects. Newtonsoft's
 * parser accepts single-quoted JSON, which keeps the test strings short.
 */
using Newtonsoft.Json.Linq;
using QuateRel.AssetLoading.Patching;
using Xunit;

namespace QuateRel.Tests.AssetLoading {
	public class AssetPatchCommandTests {
		/// <summary>
		/// The new() constraint lets one helper build any command type, and parsing the asset on
		/// each call keeps one case's edits out of the next.
		/// </summary>
		private static JObject Apply<T>(string asset, string command) where T : AssetPatchCommand, new() {
			var patch = new T();
			patch.Parse(JObject.Parse(command));
			var result = JObject.Parse(asset);
			patch.Apply(result);
			return result;
		}

		[Fact]
		public void AddAppendsToArraysAndFillsNulls() {
			// '$..A' matches A at every depth, so the root [1] becomes [1,2,3] and the nested
			// empty array becomes [2,3].
			var asset = Apply<AddAssetPatchCommand>("{'A':[1],'B':null,'C':{'A':[]}}", "{'Path':'$..A','Values':[2,3]}");
			Assert.Equal("[1,2,3]", asset["A"].ToString(Newtonsoft.Json.Formatting.None));
			Assert.Equal("[2,3]", asset["C"]["A"].ToString(Newtonsoft.Json.Formatting.None));
			// 'L[*]' selects each element: the null becomes a new array [2] and [1] becomes [1,2].
			asset = Apply<AddAssetPatchCommand>("{'L':[null,[1]]}", "{'Path':'L[*]','Values':[2]}");
			Assert.Equal("[[2],[1,2]]", asset["L"].ToString(Newtonsoft.Json.Formatting.None));

			// Adding to a non-array throws, and the message names the type found ('Integer')
			// against the one needed ('Array').
			var error = Assert.Throws<AssetPatchingException>(() => Apply<AddAssetPatchCommand>("{'A':5}", "{'Path':'A','Values':[1]}"));
			Assert.Contains("'Integer' while 'Array'", error.Message);
			// A command without Values throws with a message naming the missing field and a line
			// in the command's JSON.
			error = Assert.Throws<AssetPatchingException>(() => Apply<AddAssetPatchCommand>("{}", "{\n'Path':'A'}"));
			Assert.Contains("'Values', Line: 1", error.Message);
		}

		[Fact]
		public void MergeFollowsItsArrayHandlingAndFillsNulls() {
			// By default the arrays are joined, so [1] with [2] gives [1,2], while X is kept and Y
			// is added.
			var asset = Apply<MergeAssetPatchCommand>("{'O':{'X':1,'L':[1]},'N':null}", "{'Path':'O','Value':{'Y':2,'L':[2]}}");
			Assert.Equal("{\"X\":1,\"L\":[1,2],\"Y\":2}", asset["O"].ToString(Newtonsoft.Json.Formatting.None));
			// With 'Replace' the patch's array takes the old array's place.
			asset = Apply<MergeAssetPatchCommand>("{'O':{'L':[1]}}", "{'Path':'O','Value':{'L':[2]},'ArrayHandling':'Replace'}");
			Assert.Equal("[2]", asset["O"]["L"].ToString(Newtonsoft.Json.Formatting.None));
			// A null target is replaced by the patch object.
			asset = Apply<MergeAssetPatchCommand>("{'N':null}", "{'Path':'N','Value':{'Y':2}}");
			Assert.Equal(2, (int)asset["N"]["Y"]);

			// Merging an object into an array throws.
			Assert.Throws<AssetPatchingException>(() => Apply<MergeAssetPatchCommand>("{'O':[1]}", "{'Path':'O','Value':{}}"));
		}

		[Fact]
		public void SetReplacesEveryMatchAndRemoveDropsWholeMembers() {
			// Set writes null into every Speed, nested or at the root, and keeps the members.
			var asset = Apply<SetAssetPatchCommand>("{'Items':[{'Speed':1},{'Speed':2}],'Speed':3}", "{'Path':'$..Speed','Value':null}");
			Assert.Equal("{\"Items\":[{\"Speed\":null},{\"Speed\":null}],\"Speed\":null}", asset.ToString(Newtonsoft.Json.Formatting.None));
			asset = Apply<SetAssetPatchCommand>("{'L':[1,2,3]}", "{'Path':'L[*]','Value':0}");
			Assert.Equal("[0,0,0]", asset["L"].ToString(Newtonsoft.Json.Formatting.None));

			// Remove drops the whole Speed member, which leaves {} where it was the only one, and
			// L is untouched.
			asset = Apply<RemoveAssetPatchCommand>("{'Items':[{'Speed':1,'Name':'a'},{'Speed':2}],'L':[1,2,3]}", "{'Path':'$..Speed'}");
			Assert.Equal("{\"Items\":[{\"Name\":\"a\"},{}],\"L\":[1,2,3]}", asset.ToString(Newtonsoft.Json.Formatting.None));
			// The filter matches 2 and 3, which are taken out of the array itself.
			asset = Apply<RemoveAssetPatchCommand>("{'L':[1,2,3]}", "{'Path':'L[?(@ > 1)]'}");
			Assert.Equal("[1]", asset["L"].ToString(Newtonsoft.Json.Formatting.None));
		}
	}
}
