/*
 * Provides a crafting lookup as a Unity component. The one live instance publishes itself through
 * the static Instance field in Awake, and that field is cleared again on destroy or on application
 * quit. Callers pass three raw material names to CheckDatabase in slot order and get back the name
 * of the resulting item; for a recipe, the quantity is written into the CraftSlot they pass. A
 * combination with no recipe yields "Question_Mark" and leaves that quantity as it was.
 * TotalSeconds is a separate lookup that maps one raw material name to a fixed number of seconds,
 * and neither lookup keeps state between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity creates this class by attaching it to a GameObject rather than through new, and Unity
/// calls its Awake, OnDestroy and OnApplicationQuit. The two lookups read only their arguments, so
/// the same strings always give the same result, whichever instance answers.
/// </summary>
public class CraftDatabase : MonoBehaviour{
  /// <summary>
  /// Holds the CraftDatabase whose Awake ran most recently. It is null before the first Awake and
  /// again after OnDestroy or OnApplicationQuit. Unity does not promise an order between the Awake
  /// calls of different objects, so another script reading this field in its own Awake can see
  /// null.
  /// </summary>
  public static CraftDatabase Instance;
  
  
  /// <summary>
  /// Unity runs Awake once, when the component is loaded, and before any Start. The field is
  /// assigned without a check, so if two CraftDatabase components are awake at once, Instance
  /// points at the one whose Awake ran last. The earlier one stays alive but can no longer be
  /// reached through Instance.
  /// </summary>
  void Awake ()
  {
    // Setting the field in Awake rather than in Start makes it available to other scripts' Start
    // methods. Unity runs those only after every Awake in the loaded scene has finished.
    Instance = this;
  }
  
  /// <summary>
  /// Unity calls this when the component or its GameObject is destroyed, including when the scene
  /// unloads. A destroyed Unity object compares equal to null, but without this reset its C#
  /// reference would stay in the static field.
  /// </summary>
  void OnDestroy()
  {
    // The reset is unconditional. Destroying any CraftDatabase sets Instance to null, even when
    // Instance refers to a different component that is still alive. With a single CraftDatabase in
    // the scene, the two are the same object.
    Instance = null;
    // Destroy is deferred by Unity until after the current frame's update loop, so the call does
    // not interrupt the rest of this method.
    Destroy(this);
  }
  
  /// <summary>
  /// Unity sends this message to every active MonoBehaviour before the application quits, and in
  /// the editor when play mode stops. It arrives ahead of OnDestroy. Clearing Instance here means
  /// any script that reads it during shutdown gets null instead of a component that is being torn
  /// down.
  /// </summary>
  void OnApplicationQuit()
  {
    Instance = null;
    Destroy(this);
  }
  
  
	#region --Materials--
	
	private ArrayList Materials;
	
  /// <summary>
  /// Tests the name against ten fixed strings in turn and returns on the first exact match. The
  /// values rise with the material: 5 for Raw Dirt up to 1800 for Raw Diamond. So Raw Iron at 720
  /// is 12 minutes and Raw Diamond at 1800 is 30 minutes. The comparison is ordinal and
  /// case-sensitive, so "raw dirt", or "Raw Dirt" with a trailing space, matches nothing and gets
  /// 0.
  /// </summary>
  public int TotalSeconds(string SpriteName)
  {
    // A null SpriteName is accepted. String == compares by value and treats null as unequal to
    // every literal here, so null passes through all ten tests and reaches the final return of 0.
    if (SpriteName == "Raw Dirt")
      return 5;
    if (SpriteName == "Raw Bush")
      return 10;
    // Raw Wood is tested third and costs 90, between Raw Bush at 10 and Raw Sand at 180. The tests
    // are ordered by rising cost, not in the material order used by _RawMaterials or by
    // CheckDatabase's switches, so a new material can go anywhere in the list.
    if (SpriteName == "Raw Wood")
      return 90;
    if (SpriteName == "Raw Sand")
      return 180;
    if (SpriteName == "Raw Water")
      return 300;
    if (SpriteName == "Raw Stone")
      return 480;
    if (SpriteName == "Raw Iron")
      return 720;
    if (SpriteName == "Raw Gold")
      return 900;
    if (SpriteName == "Raw Lava")
      return 1200;
    if (SpriteName == "Raw Diamond")
      return 1800;
    // Any other name gets 0, including crafted names such as "Dirt Grass" that CheckDatabase
    // returns. No listed material maps to 0, so a result of 0 always means the name was not
    // recognised.
    return 0;
  }

	#region 1x1
	
	/// <summary>
	/// Names six raw materials with underscores in place of spaces, numbered by declaration order
	/// from 0 for Raw_Dirt to 5 for Raw_Wood. Calling ToString on a value gives the underscored
	/// form, such as "Raw_Dirt", not the spaced "Raw Dirt" that TotalSeconds and CheckDatabase
	/// compare against. Raw Diamond, Raw Iron, Raw Gold and Raw Lava have no member here.
	/// </summary>
	private enum _RawMaterials
  {  
    Raw_Dirt,
    Raw_Bush,
    Raw_Sand,
    Raw_Water,
    Raw_Stone,
    Raw_Wood
	}
  
  	
	#endregion
  
	#region 2x2

	/// <summary>
	/// Every field from here down has the same shape: a static Dictionary&lt;string, int&gt; whose
	/// declaration is split over two lines. The type and a label comment come first, and the field
	/// name follows on the next line. Static fields belong to the class rather than to the
	/// component in Instance, so they are shared by every CraftDatabase and are not cleared by
	/// OnDestroy. None has an initializer, so each holds null until assigned.
	/// </summary>
	static Dictionary<string, int> // Fertile Dirt Straw
		FertileDirtStraw;
	static Dictionary<string, int> // Glowing Rock Dirt
		GlowingRockDirt;
	static Dictionary<string, int> // Dry Slab Dirt
		DrySlabDirt;
	static Dictionary<string, int> // Red Brick Dirt
		RedBrickDirt;
	static Dictionary<string, int> // Soft Stone Dirt
		SoftStoneDirt;
	static Dictionary<string, int> // Old Tree Dirt
		OldTreeDirt;
	static Dictionary<string, int> // Fertile Dirt
		FertileDirt;
	static Dictionary<string, int> // Glowing Rock Grass
		GlowingRockGrass;
	static Dictionary<string, int> // Dry Slab Grass
		DrySlabGrass;
	static Dictionary<string, int> // Red Brick Grass
		RedBrickGrass;
	static Dictionary<string, int> // Soft Stone Grass
		SoftStoneGrass;
	static Dictionary<string, int> // Old Tree Grass
		OldTreeGrass;
	static Dictionary<string, int> // Fertile Dirt Stone
		FertileDirtStone;
	static Dictionary<string, int> // Glowing Rock Stone
		GlowingRockStone;
	static Dictionary<string, int> // Dry Slab Stone
		DrySlabStone;
	static Dictionary<string, int> // Red Brick Stone
		RedBrickStone;
	static Dictionary<string, int> // Soft Stone Stone
		SoftStoneStone;
	static Dictionary<string, int> // Old Tree Stone
		OldTreeStone;
	static Dictionary<string, int> // Fertile Dirt Water
		FertileDirtWater;
	static Dictionary<string, int> // Glowing Rock Water
		GlowingRockWater;
	static Dictionary<string, int> // Dry Slab Water
		DrySlabWater;
	static Dictionary<string, int> // Red Brick Water
		RedBrickWater;
	static Dictionary<string, int> // Soft Stone Water
		SoftStoneWater;
	static Dictionary<string, int> // Old Tree Water
		OldTreeWater;
	static Dictionary<string, int> // Fertile Dirt Diamond
		FertileDirtDiamond;
	static Dictionary<string, int> // Glowing Rock Diamond
		GlowingRockDiamond;
	static Dictionary<string, int> // Dry Slab Diamond
		DrySlabDiamond;
	static Dictionary<string, int> // Red Brick Diamond
		RedBrickDiamond;
	static Dictionary<string, int> // Soft Stone Diamond
		SoftStoneDiamond;
	static Dictionary<string, int> // Old Tree Diamond
		OldTreeDiamond;
	static Dictionary<string, int> // Fertile Dirt Sand
		FertileDirtSand;
	static Dictionary<string, int> // Glowing Rock Sand
		GlowingRockSand;
	static Dictionary<string, int> // Dry Slab Sand
		DrySlabSand;
	static Dictionary<string, int> // Red Brick Sand
		RedBrickSand;
	static Dictionary<string, int> // Soft Stone Sand
		SoftStoneSand;
	static Dictionary<string, int> // Old Tree Sand
		OldTreeSand;
	static Dictionary<string, int> // Fertile Dirt Iron
		FertileDirtIron;
	static Dictionary<string, int> // Glowing Rock Iron
		GlowingRockIron;
	static Dictionary<string, int> // Dry Slab Iron
		DrySlabIron;
	static Dictionary<string, int> // Red Brick Iron
		RedBrickIron;
	static Dictionary<string, int> // Soft Stone Iron
		SoftStoneIron;
	static Dictionary<string, int> // Old Tree Iron
		OldTreeIron;
	static Dictionary<string, int> // Fertile Dirt Gold
		FertileDirtGold;
	static Dictionary<string, int> // Glowing Rock Gold
		GlowingRockGold;
	static Dictionary<string, int> // Dry Slab Gold
		DrySlabGold;
	static Dictionary<string, int> // Red Brick Gold
		RedBrickGold;
	static Dictionary<string, int> // Soft Stone Gold
		SoftStoneGold;
	static Dictionary<string, int> // Old Tree Gold
		OldTreeGold;
	static Dictionary<string, int> // Fertile Dirt Lava
		FertileDirtLava;
	static Dictionary<string, int> // Glowing Rock Lava
		GlowingRockLava;
	static Dictionary<string, int> // Dry Slab Lava
		DrySlabLava;
	static Dictionary<string, int> // Red Brick Lava
		RedBrickLava;
	static Dictionary<string, int> // Soft Stone Lava
		SoftStoneLava;
	static Dictionary<string, int> // Old Tree Lava
		OldTreeLava;
	/// <summary>
	/// A second family of fields starts here. The fields above pair the prefixes Fertile Dirt,
	/// Glowing Rock, Dry Slab, Red Brick, Soft Stone and Old Tree with a suffix. These pair Bush
	/// Grass, Vine Roof, Moss Brick, Grass Roof, Dirt Roof, Medium Tile, Grass, Dirt, Medium Roof
	/// and Red Roof with a suffix instead.
	/// </summary>
	static Dictionary<string, int> // Bush Grass Dirt
		BushGrassDirt;
	static Dictionary<string, int> // Vine Roof Dirt
		VineRoofDirt;
	static Dictionary<string, int> // Moss Brick Dirt
		MossBrickDirt;
	static Dictionary<string, int> // Grass Roof Dirt
		GrassRoofDirt;
	static Dictionary<string, int> // Dirt Roof Dirt
		DirtRoofDirt;
	static Dictionary<string, int> // Medium Tile Dirt
		MediumTileDirt;
	static Dictionary<string, int> // Grass Dirt
		GrassDirt;
	static Dictionary<string, int> // Dirt Dirt
		DirtDirt;
	static Dictionary<string, int> // Medium Roof Dirt
		MediumRoofDirt;
	static Dictionary<string, int> // Red Roof Dirt
		RedRoofDirt;
	static Dictionary<string, int> // Bush Grass Grass
		BushGrassGrass;
	static Dictionary<string, int> // Vine Roof Grass
		VineRoofGrass;
	static Dictionary<string, int> // Moss Brick Grass
		MossBrickGrass;
	static Dictionary<string, int> // Grass Roof Grass
		GrassRoofGrass;
	static Dictionary<string, int> // Dirt Roof Grass
		DirtRoofGrass;
	static Dictionary<string, int> // Medium Tile Grass
		MediumTileGrass;
	static Dictionary<string, int> // Grass Grass
		GrassGrass;
	static Dictionary<string, int> // Dirt Grass Brick
		DirtGrassBrick;
	static Dictionary<string, int> // Medium Roof Grass
		MediumRoofGrass;
	static Dictionary<string, int> // Red Roof Grass
		RedRoofGrass;
	static Dictionary<string, int> // Bush Grass Stone
		BushGrassStone;
	static Dictionary<string, int> // Vine Roof Stone
		VineRoofStone;
	static Dictionary<string, int> // Moss Brick Stone
		MossBrickStone;
	static Dictionary<string, int> // Grass Roof Stone
		GrassRoofStone;
	static Dictionary<string, int> // Dirt Roof Stone
		DirtRoofStone;
	static Dictionary<string, int> // Medium Tile Stone
		MediumTileStone;
	static Dictionary<string, int> // Grass Stone
		GrassStone;
	static Dictionary<string, int> // Dirt Stone Brick
		DirtStoneBrick;
	static Dictionary<string, int> // Medium Roof Stone
		MediumRoofStone;
	static Dictionary<string, int> // Red Roof Stone
		RedRoofStone;
	static Dictionary<string, int> // Bush Grass Wood
		BushGrassWood;
	static Dictionary<string, int> // Vine Roof Wood
		VineRoofWood;
	static Dictionary<string, int> // Moss Brick Wood
		MossBrickWood;
	static Dictionary<string, int> // Grass Roof Wood
		GrassRoofWood;
	static Dictionary<string, int> // Dirt Roof Wood
		DirtRoofWood;
	static Dictionary<string, int> // Medium Tile Wood
		MediumTileWood;
	static Dictionary<string, int> // Grass Wood
		GrassWood;
	static Dictionary<string, int> // Dirt Wood Brick
		DirtWoodBrick;
	static Dictionary<string, int> // Medium Roof Wood
		MediumRoofWood;
	static Dictionary<string, int> // Red Roof Wood
		RedRoofWood;
	static Dictionary<string, int> // Bush Grass Water
		BushGrassWater;
	static Dictionary<string, int> // Vine Roof Water
		VineRoofWater;
	static Dictionary<string, int> // Moss Brick Water
		MossBrickWater;
	static Dictionary<string, int> // Grass Roof Water
		GrassRoofWater;
	static Dictionary<string, int> // Dirt Roof Water
		DirtRoofWater;
	static Dictionary<string, int> // Medium Tile Water
		MediumTileWater;
	static Dictionary<string, int> // Grass Water
		GrassWater;
	static Dictionary<string, int> // Dirt Stone Water
		DirtStoneWater;
	static Dictionary<string, int> // Medium Roof Water
		MediumRoofWater;
	static Dictionary<string, int> // Red Roof Water
		RedRoofWater;
	static Dictionary<string, int> // Bush Grass Diamond
		BushGrassDiamond;
	static Dictionary<string, int> // Vine Roof Diamond
		VineRoofDiamond;
	static Dictionary<string, int> // Moss Brick Diamond
		MossBrickDiamond;
	static Dictionary<string, int> // Grass Roof Diamond
		GrassRoofDiamond;
	static Dictionary<string, int> // Dirt Roof Diamond
		DirtRoofDiamond;
	static Dictionary<string, int> // Medium Tile Diamond
		MediumTileDiamond;
	static Dictionary<string, int> // Grass Diamond
		GrassDiamond;
	
	#endregion

	#endregion
	
  /// <summary>
  /// Looks up the item made from three raw material names in slot order, using a three-level
  /// switch: One selects the outer case, Two the middle one and Three the inner one. All ten
  /// materials (Dirt, Bush, Stone, Wood, Water, Diamond, Sand, Iron, Gold and Lava) appear at every
  /// level, giving 1000 leaves. Fifty of those leaves name an item, and each of them sets
  /// Sendback.Amount to 5 before returning. Every other leaf, and any unlisted input, yields
  /// "Question_Mark" and leaves Sendback untouched. Order matters: Raw Dirt, Raw Wood, Raw Stone
  /// gives "Old Tiles Grey", but Raw Wood, Raw Dirt, Raw Stone gives "Question_Mark".
  /// </summary>
  public string CheckDatabase(string One, string Two, string Three, CraftSlot Sendback)
  {
		BetterList<string> SL = new BetterList<string>();
		SL.Add(One);
		SL.Add(Two);
		SL.Add(Three);

		// A C# switch on a string compares ordinally and case-sensitively. A null One matches no
		// case and goes straight to the final return. The outer cases follow the same material
		// order that every middle and inner switch uses, which makes any cell easy to find.
		switch(One)
		{
      // With Raw Dirt first, there are ten recipes, and they sit in only two middle branches. Raw
      // Dirt in the second slot gives six Dirt-prefixed results, and Raw Wood in the second slot
      // gives four grey tile results. The other eight second materials return "Question_Mark" for
      // every third one.
      case "Raw Dirt":
          // Every middle switch repeats the same ten labels in the same order. A second material
          // not among them skips every case and reaches the break after this switch, then this
          // outer case's break, then the final return.
          switch(Two)
          {
            case "Raw Dirt":
              // With Raw Dirt in the first two slots, the third slot picks the variant. For
              // example, Raw Dirt, Raw Dirt, Raw Water returns "Dirt Mud" with Amount 5, and Raw
              // Dirt, Raw Dirt, Raw Wood returns "Dirt Dirt". Diamond, Iron, Gold and Lava in the
              // third slot give no item.
              switch(Three)
              {
                case "Raw Dirt":
                  // Amount is set before the return, so one call gives the caller both the item
                  // name and the quantity. Leaves like this one are the only places the method
                  // dereferences Sendback. A null Sendback goes unnoticed on every "Question_Mark"
                  // path but throws NullReferenceException here and on every other recipe leaf.
                  Sendback.Amount = 5;
                  return "Dirt Grass"; 
                case "Raw Bush":
                  Sendback.Amount = 5;
                  return "Dirt Vine"; 
                case "Raw Stone":
                  Sendback.Amount = 5;
                  return "Dirt Pebbles"; 
                case "Raw Wood":
                  Sendback.Amount = 5;
                  return "Dirt Dirt"; 
                case "Raw Water":
                  Sendback.Amount = 5;
                  return "Dirt Mud"; 
                // This leaf has no recipe, so Amount is not written. A CraftSlot reused from an
                // earlier call keeps the Amount it already had, and reading it after a
                // "Question_Mark" result returns that earlier value, not 5.
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  Sendback.Amount = 5;
                  return "Dirt Drysand"; 
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              // Control reaches this break only when Three matches none of the ten names, for
              // instance null or a misspelling such as "Raw dirt". It leaves the inner switch, the
              // break at the end of the Raw Dirt case leaves the outer switch, and control ends at
              // the final return.
              break;
            // After Raw Dirt, a Raw Bush second slot has no recipe for any third material. Every
            // leaf returns "Question_Mark" directly.
            case "Raw Bush":
              switch(Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            // Raw Dirt, Raw Stone, X returns "Question_Mark" for every X, yet Raw Dirt, Raw Dirt,
            // Raw Stone is a recipe ("Dirt Pebbles"). Moving Stone from the third slot to the
            // second changes the outcome.
            case "Raw Stone":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            // Raw Dirt followed by Raw Wood holds the grey tile recipes. Two different third
            // materials give the same name: Raw Bush and Raw Wood both return "Tiles Grey Mini".
            // The returned name alone therefore does not show which inputs were used.
            case "Raw Wood":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  Sendback.Amount = 5;
                  return "Tiles Grey Mini";
                // A third-slot Raw Stone gives "Old Tiles Grey" and Raw Sand gives "Tiles Grey
                // Modern". Raw Dirt and Raw Water in the third slot give no tile here.
                case "Raw Stone":
                  Sendback.Amount = 5;
                  return "Old Tiles Grey";
                case "Raw Wood":
                  Sendback.Amount = 5;
                  return "Tiles Grey Mini";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  Sendback.Amount = 5;
                  return "Tiles Grey Modern";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            // Raw Dirt, Raw Water, X has no recipe for any X. The mud result exists only as Raw
            // Dirt, Raw Dirt, Raw Water.
            case "Raw Water":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            case "Raw Diamond":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            // Raw Dirt, Raw Sand, X returns "Question_Mark" for every X, while Raw Sand as the
            // third slot after Raw Dirt, Raw Wood gives "Tiles Grey Modern". Where Sand sits
            // decides the result.
            case "Raw Sand":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            case "Raw Iron":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            case "Raw Gold":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            case "Raw Lava":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
          }
          // Each outer case ends in a break because C# rejects a case section that falls through
          // into the next label. The break sends inputs that matched nothing deeper down to the
          // final return.
          break;
      // With Raw Bush first, only a second-slot Raw Bush has recipes: six plant, moss, roof and
      // bamboo results. Every other second material returns "Question_Mark" for every third one.
      case "Raw Bush":
          switch(Two)
          {
            // Raw Bush, Raw Dirt, X returns "Question_Mark" for every X, while Raw Bush, Raw Bush,
            // Raw Dirt is "Plant Tall". That recipe needs Bush in both of the first two slots.
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      // This label is indented like an outer case, but it sits inside the switch on Two that opens
      // under Raw Bush, because that switch's closing brace comes after it. The same holds for
      // every later label through Raw Lava. This branch therefore means One and Two are both Raw
      // Bush. C# forbids duplicate labels in one switch, so an outer "Raw Bush" here would not
      // compile.
      case "Raw Bush":
                switch (Three)
                {
                  // Example: Raw Bush, Raw Bush, Raw Dirt returns "Plant Tall" with Amount 5,
                  // while Raw Bush, Raw Bush, Raw Water returns "Plant Medium". Raw Bush three
                  // times gives "Bush Bush".
                  case "Raw Dirt":
                    Sendback.Amount = 5;
                    return "Plant Tall";
                  case "Raw Bush":
                    Sendback.Amount = 5;
                    return "Bush Bush";
                  case "Raw Stone":
                    Sendback.Amount = 5;
                    return "Moss Rock";
                  // A third-slot Raw Wood gives "Roof Brown" and Raw Sand gives "Bamboo". The
                  // names do not follow from the inputs in any pattern, so each leaf has to be
                  // read on its own.
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Roof Brown";
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Plant Medium";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Bamboo";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      // This is again inside the switch on Two despite the outer indentation, so here One is Raw
      // Bush and Two is Raw Stone. This branch and every later one under Raw Bush return
      // "Question_Mark" for every third material.
      case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
      case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Bush outer case. Control reaches it only when Two or Three matched none of
        // the ten names.
        break;
    // With Raw Stone first, the brick results sit under a second-slot Raw Stone, plus one more
    // leaf under a second-slot Raw Sand. Every other combination starting with Raw Stone returns
    // "Question_Mark".
    case "Raw Stone":
          switch(Two)
          {
            case "Raw Dirt":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            // Raw Stone, Raw Bush, X has no recipe. "Brick Vine" comes only from Raw Stone, Raw
            // Stone, Raw Bush, and "Brick Stone" only from Raw Stone, Raw Sand, Raw Bush.
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // With Raw Stone in the first two slots, there are six recipes, one each for Dirt,
            // Bush, Stone, Wood, Water and Sand in the third slot. For example, Raw Stone, Raw
            // Stone, Raw Wood returns "Brick Red", but a third-slot Raw Dirt returns "Brick Wood".
            // A result name does not mirror its third input.
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    Sendback.Amount = 5;
                    return "Brick Wood";
                  case "Raw Bush":
                    Sendback.Amount = 5;
                    return "Brick Vine";
                  case "Raw Stone":
                    Sendback.Amount = 5;
                    return "Brick Rock";
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Brick Red";
                  // Water in the third slot is the only recipe in this group whose result does not
                  // start with "Brick". It returns "Rock Water", still with Amount 5.
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Rock Water";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Brick Sand";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  // Raw Stone, Raw Sand, Raw Bush is the only recipe under this second material
                  // and returns "Brick Stone". Swapping the last two inputs to Raw Stone, Raw
                  // Bush, Raw Sand lands in the Raw Bush branch above and returns "Question_Mark".
                  case "Raw Bush":
                    Sendback.Amount = 5;
                    return "Brick Stone";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Stone outer case. A typo in the third slot, such as Raw Stone, Raw Stone,
        // "Raw stone", passes every inner label, reaches this break and then the final return.
        break;
		  // With Raw Wood first, there are recipes under a second-slot Raw Stone (three white tile
		  // results), Raw Wood (six wood results) and Raw Sand (one). The other seven second
		  // materials return "Question_Mark".
		  case "Raw Wood":
          switch(Two)
          {
            // Raw Wood, Raw Dirt, X returns "Question_Mark" for every X. The grey tile recipes
            // need Raw Dirt first and Raw Wood second, not the reverse.
            case "Raw Dirt":
              switch (Three)
              {
                case "Raw Dirt":
                  return "Question_Mark";
                case "Raw Bush":
                  return "Question_Mark";
                case "Raw Stone":
                  return "Question_Mark";
                case "Raw Wood":
                  return "Question_Mark";
                case "Raw Water":
                  return "Question_Mark";
                case "Raw Diamond":
                  return "Question_Mark";
                case "Raw Sand":
                  return "Question_Mark";
                case "Raw Iron":
                  return "Question_Mark";
                case "Raw Gold":
                  return "Question_Mark";
                case "Raw Lava":
                  return "Question_Mark";
              }
              break;
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // Raw Wood, Raw Stone, X: Bush gives "Tiles White Modern", Water gives "Tiles White
            // Mini" and Sand gives "Old Tiles White". The grey set under Raw Dirt, Raw Wood uses
            // different triples, so a white tile cannot be obtained by swapping materials in a
            // grey recipe.
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    Sendback.Amount = 5;
                    return "Tiles White Modern";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Tiles White Mini";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Old Tiles White";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // With Raw Wood in the first two slots, there are six wood results. For example, Raw
            // Wood, Raw Wood, Raw Water returns "Wood Dark" with Amount 5, and Raw Wood three
            // times returns "Wood Light".
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    Sendback.Amount = 5;
                    return "Wood Medium";
                  case "Raw Bush":
                    Sendback.Amount = 5;
                    return "Wood Grass";
                  case "Raw Stone":
                    Sendback.Amount = 5;
                    return "Wood Rock";
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Wood Light";
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Wood Dark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Wood Tiles";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // Raw Wood, Raw Water, X has no recipe. "Wood Dark" needs Raw Wood, Raw Wood, Raw
            // Water instead.
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  // Raw Wood, Raw Sand, Raw Water is the only recipe under this second material
                  // and returns "Wood Block". Every other third material after Raw Wood, Raw Sand
                  // returns "Question_Mark".
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Wood Block";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Wood outer case. Control reaches it only when Two or Three is unlisted.
        break;
		  // With Raw Water first, there are recipes under a second-slot Raw Dirt (three) and Raw
		  // Water (five). The other eight second materials return "Question_Mark" for every third
		  // one.
		  case "Raw Water":
          switch(Two)
          {
            // Raw Water, Raw Dirt, X: Stone gives "Rock Assort", Wood gives "Tree Bark" and Sand
            // gives "Ice Block". Raw Water, Raw Dirt, Raw Water is not a recipe, though Raw Dirt,
            // Raw Dirt, Raw Water is ("Dirt Mud").
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    Sendback.Amount = 5;
                    return "Rock Assort";
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Tree Bark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Ice Block";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // With Raw Water in the first two slots, there are five results. Of the six materials
            // that craft anywhere, Raw Bush is the one with no recipe here. Raw Water, Raw Water,
            // Raw Bush returns "Question_Mark", while Raw Water, Raw Water, Raw Wood returns
            // "Fence".
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    Sendback.Amount = 5;
                    return "Window Brown";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    Sendback.Amount = 5;
                    return "Window Black";
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Fence";
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Fountain Water";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Window White";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Water outer case. Every branch above returns directly when Three is one of
        // the ten names, so only an unlisted Two or Three gets here.
        break;
      // With Raw Diamond first, no branch has a recipe, so all hundred leaves return
      // "Question_Mark". Across the whole method, Raw Diamond, Raw Iron, Raw Gold and Raw Lava
      // never appear in any slot of a triple that names an item.
      case "Raw Diamond":
          switch(Two)
          {
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Diamond outer case. The result here is the same "Question_Mark" that the
        // leaves return, so the caller sees no difference.
        break;
      // With Raw Sand first, there are drywall results under a second-slot Raw Bush (three) and
      // Raw Sand (six). The other second materials give "Question_Mark".
      case "Raw Sand":
          switch(Two)
          {
            // Raw Sand, Raw Dirt, X has no recipe, although Raw Dirt, Raw Dirt, Raw Sand gives
            // "Dirt Drysand".
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // Raw Sand, Raw Bush, X: Dirt gives "Drywall Red", Wood gives "Drywall Blue Tile" and
            // Water gives "Drywall White Tile". Raw Sand, Raw Bush, Raw Sand is not a recipe.
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    Sendback.Amount = 5;
                    return "Drywall Red";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Drywall Blue Tile";
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Drywall White Tile";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // Raw Sand, Raw Water, X has no recipe. Sand and Water craft together only in other
            // orders, for example Raw Wood, Raw Sand, Raw Water ("Wood Block") and Raw Water, Raw
            // Water, Raw Sand ("Window White").
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            // With Raw Sand in the first two slots, there is one drywall colour each for Dirt,
            // Bush, Stone, Wood, Water and Sand. For example, Raw Sand, Raw Sand, Raw Stone
            // returns "Drywall Grey" with Amount 5. Raw Sand, Raw Sand, Raw Water gives "Drywall
            // White", a different name from "Drywall White Tile" above.
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    Sendback.Amount = 5;
                    return "Drywall Orange";
                  case "Raw Bush":
                    Sendback.Amount = 5;
                    return "Drywall Green";
                  case "Raw Stone":
                    Sendback.Amount = 5;
                    return "Drywall Grey";
                  case "Raw Wood":
                    Sendback.Amount = 5;
                    return "Drywall Black";
                  case "Raw Water":
                    Sendback.Amount = 5;
                    return "Drywall White";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    Sendback.Amount = 5;
                    return "Drywall Tan";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Sand outer case. Control reaches it only on an unlisted Two or Three.
        break;
      // With Raw Iron first, every leaf in all ten middle branches returns "Question_Mark". Any
      // triple starting with Raw Iron yields no item and leaves Sendback.Amount unchanged, even
      // when the other two slots hold a working pair such as Raw Sand, Raw Sand.
      case "Raw Iron":
          switch(Two)
          {
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Iron outer case. Control reaches it only on an unlisted Two or Three.
        break;
      // With Raw Gold first, every leaf returns "Question_Mark", just as under Raw Iron and Raw
      // Diamond. Sendback is never dereferenced, so a null CraftSlot passes through without an
      // exception.
      case "Raw Gold":
          switch(Two)
          {
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // Ends the Raw Gold outer case. Control reaches it only on an unlisted Two or Three.
        break;
      // With Raw Lava first, all hundred leaves return "Question_Mark". This is the last outer
      // case, so a first slot that is not one of the ten names, such as a crafted item name, falls
      // past it to the final return.
      case "Raw Lava":
          switch(Two)
          {
            case "Raw Dirt":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Bush":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Stone":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Wood":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Water":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Diamond":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Sand":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Iron":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Gold":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
            case "Raw Lava":
                switch (Three)
                {
                  case "Raw Dirt":
                    return "Question_Mark";
                  case "Raw Bush":
                    return "Question_Mark";
                  case "Raw Stone":
                    return "Question_Mark";
                  case "Raw Wood":
                    return "Question_Mark";
                  case "Raw Water":
                    return "Question_Mark";
                  case "Raw Diamond":
                    return "Question_Mark";
                  case "Raw Sand":
                    return "Question_Mark";
                  case "Raw Iron":
                    return "Question_Mark";
                  case "Raw Gold":
                    return "Question_Mark";
                  case "Raw Lava":
                    return "Question_Mark";
                }
                break;
          }
        // This is the last outer break. After it, control reaches the final return exactly as it
        // would for a One that matched no case at all.
        break;
		}
    // The shared fallback, reached when One, Two or Three is not one of the ten names, including
    // null. Leaves without a recipe return the same string directly. Callers therefore get one
    // value, "Question_Mark", both for unknown inputs and for known materials that craft nothing,
    // and cannot tell the two apart from the return value.
    return "Question_Mark";
  }
}
