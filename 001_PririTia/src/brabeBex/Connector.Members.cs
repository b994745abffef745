namespace PririTia.brabeBex {

  internal partial class Connector {

    /// <summary>Swaps two heap entries, and their original positions with them.</summary>
    private static void Aex7vwy<T>(int i, int j, ref T[] values, ref int[] indexes) {
      T value = values[i];
      values[i] = values[j];
      values[j] = value;
      int index = indexes[i];
      indexes[i] = indexes[j];
      indexes[j] = index;
    }
  }
}
