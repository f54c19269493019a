using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Prinetia
{
    /// <summary>
    /// Główne okno programu z wykresem i listą interakcji
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Korzeń drzewa interakcji
        /// </summary>
        public Node root;
        /// <summary>
        /// Pole z wykresem interakcji
        /// </summary>
        public PictureBox chart = new PictureBox();
        /// <summary>
        /// Lista interakcji w kolejności drzewa, wcięta według głębokości
        /// </summary>
        public ListBox lista = new ListBox();
        /// <summary>
        /// Przycisk usuwający wybraną interakcję
        /// </summary>
        public Button usun = new Button();

        /// <summary>
        /// Tworzy okno i wczytuje interakcje z pliku
        /// </summary>
        /// <param name="path">Ścieżka pliku z interakcjami</param>
        public MainForm(string path)
        {
            Text = "Prinetia";
            ClientSize = new Size(900, 600);
            root = Wczytaj(path);

            Panel panel = new Panel();
            panel.Dock = DockStyle.Right;
            panel.Width = 220;
            lista.Dock = DockStyle.Fill;
            usun.Text = "Usuń";
            usun.Dock = DockStyle.Bottom;
            usun.Click += (s, e) =>
            {
                if (lista.SelectedIndex < 0)
                    return;
                Usun(root, Wezly(root)[lista.SelectedIndex]);
                Odswiez();
            };
            panel.Controls.Add(lista);
            panel.Controls.Add(usun);

            chart.Dock = DockStyle.Fill;
            chart.SizeChanged += (s, e) => Rysuj();
            Controls.Add(chart);
            Controls.Add(panel);
            Odswiez();
        }

        /// <summary>
        /// Wczytuje drzewo interakcji z pliku - linia "tekst;procent;kolor", tabulatory na początku wskazują głębokość
        /// </summary>
        /// <param name="path">Ścieżka pliku z interakcjami</param>
        /// <returns>Zwraca korzeń drzewa</returns>
        public static Node Wczytaj(string path)
        {
            Node root = new Node();
            root.data = new Data("root", 100, Color.White);
            root.data.ReInit(root);
            // ostatni węzeł na każdej głębokości - rodzic dla następnej linii o jeden tabulator głębszej
            List<Node> ostatni = new List<Node> { root };
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim() == "")
                    continue;
                int deep = line.Length - line.TrimStart('\t').Length;
                string[] pola = line.Trim().Split(';');
                Node node = new Node();
                node.parent = ostatni[deep];
                node.parent.childrens.Add(node);
                node.data = new Data(pola[0], float.Parse(pola[1], CultureInfo.InvariantCulture),
                    ColorTranslator.FromHtml(pola[2]), node.parent, node);
                ostatni.RemoveRange(deep + 1, ostatni.Count - deep - 1);
                ostatni.Add(node);
            }
            return root;
        }

        /// <summary>
        /// Zbiera interakcje w kolejności drzewa - rodzic przed dziećmi, rodzeństwo według listy, bez korzenia
        /// </summary>
        /// <param name="root">Węzeł, którego potomków zbiera</param>
        /// <returns>Zwraca listę węzłów</returns>
        public static List<Node> Wezly(Node root)
        {
            List<Node> wezly = new List<Node>();
            foreach (Node child in root.childrens)
            {
                wezly.Add(child);
                wezly.AddRange(Wezly(child));
            }
            return wezly;
        }

        /// <summary>
        /// Rysuje wycinki interakcji, a na nich linie z etykietami
        /// </summary>
        /// <param name="root">Korzeń drzewa</param>
        /// <param name="width">Szerokość wykresu</param>
        /// <param name="height">Wysokość wykresu</param>
        /// <returns>Zwraca narysowany wykres</returns>
        public static Bitmap Rysuj(Node root, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            root.data.Print(bitmap, root);
            foreach (Node node in Wezly(root))
                node.data.PrintSubtitles(bitmap, height, width);
            return bitmap;
        }

        /// <summary>
        /// Usuwa interakcję - jej dzieci zajmują jej miejsce u rodzica - i przelicza kąty całego drzewa
        /// </summary>
        /// <param name="root">Korzeń drzewa</param>
        /// <param name="ja">Usuwany węzeł</param>
        public static void Usun(Node root, Node ja)
        {
            int index = ja.parent.childrens.IndexOf(ja);
            ja.parent.childrens.RemoveAt(index);
            ja.parent.childrens.InsertRange(index, ja.childrens);
            foreach (Node child in ja.childrens)
                child.parent = ja.parent;
            root.data.ReInit(root);
            foreach (Node node in Wezly(root))
                node.data.ReInit(node);
        }

        //odświeża listę interakcji i wykres
        private void Odswiez()
        {
            lista.Items.Clear();
            foreach (Node node in Wezly(root))
                lista.Items.Add(new string(' ', 4 * (int)(node.data.deep - 1)) + node.data.text);
            Rysuj();
        }

        //rysuje wykres na nowo w rozmiarze pola
        private void Rysuj()
        {
            if (chart.Width > 0 && chart.Height > 0)
            {
                Image stary = chart.Image;
                chart.Image = Rysuj(root, chart.Width, chart.Height);
                stary?.Dispose();
            }
        }
    }
}
