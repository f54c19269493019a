using System.Collections.Generic;

namespace Prinetia
{
    /// <summary>
    /// Węzeł drzewa interakcji
    /// </summary>
    public class Node
    {
        /// <summary>
        /// Przechowuje rodzica węzła - null dla korzenia
        /// </summary>
        public Node parent;
        /// <summary>
        /// Przechowuje dzieci węzła w kolejności wycinków
        /// </summary>
        public List<Node> childrens = new List<Node>();
        /// <summary>
        /// Przechowuje dane interakcji węzła
        /// </summary>
        public Data data;

        /// <summary>
        /// Liczy przodków węzła - korzeń ma 0, jego dzieci 1
        /// </summary>
        /// <returns>Zwraca głębokość węzła</returns>
        public long Deep()
        {
            long deep = 0;
            for (Node n = parent; n != null; n = n.parent)
                deep++;
            return deep;
        }
    }
}
