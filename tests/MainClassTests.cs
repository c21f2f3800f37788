/*
 * These tests run MainClass.Main as a console session. Run feeds it scripted input and captures
 * what it prints, and Matrices turns that text back into the printed matrices in print order. Each
 * test then compares those matrices with each other, or looks for messages in the output. The
 * first parsed matrix is the one printed once a size is entered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace quicksort.Tests
{
    // Console is global, so every session runs from this one class.
    public class MainClassTests
    {
        // Types the session into Main and returns all that it printed. Each session ends with 'e'.
        private static string Run(string input)
        {
            // The original streams are kept so the finally block can restore them even if Main
            // throws, leaving later tests with the real console.
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            try
            {
                MainClass.Main(new string[0]);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        // Each printed matrix in order, as its rows; a first row may stand behind the "a= " prompt.
        private static List<int[][]> Matrices(string output)
        {
            List<int[][]> matrices = new List<int[][]>();
            List<int[]> rows = new List<int[]>();
            foreach(string line in output.Split('\n'))
            {
                // This matches a line that ends in one or more integers, each followed by a space,
                // starting at line start or after "= ". For example, "a= 12 5 " yields the group
                // "12 5 ", while "Result Matrix" fails.
                Match match = Regex.Match(line, @"(?:^|= )((?:-?\d+ )+)$");
                if(match.Success)
                {
                    rows.Add(match.Groups[1].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray());
                }
                else if(rows.Count > 0)
                {
                    matrices.Add(rows.ToArray());
                    // ToArray has already copied the rows, so clearing the list starts the next
                    // matrix without changing the stored one.
                    rows.Clear();
                }
            }
            return matrices;
        }

        /// <summary>
        /// The second case sends im before any size, and the session must still print exactly one
        /// 4x4 matrix.
        /// </summary>
        [Theory]
        [InlineData("4\ne\n")]
        [InlineData("im\n4\ne\n")]
        public void SizeMakesMatrixOfTwoDigitValues(string input)
        {
            string output = Run(input);

            Assert.Contains("Init Matrix cap : 4", output);
            // The regex requires exactly two digits per value, four values per row and four rows.
            Assert.Matches(@"Result Matrix\n(?:\d\d \d\d \d\d \d\d \n){4}", output);
            int[][] matrix = Assert.Single(Matrices(output));
            Assert.All(matrix.SelectMany(row => row), value => Assert.InRange(value, 1, 99));
        }

        // p after a plain size, after sizes outside 1..9 in both branches, and after eq.
        [Theory]
        [InlineData("4\np\ne\n")]
        [InlineData("3\n12\nim\n0\np\ne\n")]
        [InlineData("9\neq\np\ne\n")]
        public void PrintShowsSameMatrix(string input)
        {
            List<int[][]> matrices = Matrices(Run(input));

            // Equal compares the jagged arrays cell by cell, so p must print the first matrix
            // unchanged.
            Assert.Equal(matrices[0], matrices[1]);
        }

        [Fact]
        public void SortPrintsValuesAscendingAndDescending()
        {
            List<int[][]> matrices = Matrices(Run("4\ns1\ns2\ne\n"));
            int[] values = matrices[0].SelectMany(row => row).ToArray();

            // Flattening row by row means s1 must lay the original values out in ascending order
            // and s2 in descending order.
            Assert.Equal(values.OrderBy(value => value), matrices[1].SelectMany(row => row));
            Assert.Equal(values.OrderByDescending(value => value), matrices[2].SelectMany(row => row));
        }

        [Fact]
        public void RandomPlantsValueInAtMostCountCells()
        {
            string output = Run("4\nra\n123\ne\n");
            List<int[][]> matrices = Matrices(output);
            int count = int.Parse(Regex.Match(output, @"Random (\d+) gia tri 123\n").Groups[1].Value);
            int[] before = matrices[0].SelectMany(row => row).ToArray();
            int[] after = matrices[1].SelectMany(row => row).ToArray();

            Assert.InRange(count, 2, 5);
            // At least one cell must hold 123, and possibly fewer than count.
            Assert.InRange(after.Count(value => value == 123), 1, count);
            for(int i = 0 ; i < after.Length ; i++)
            {
                // Every cell not holding 123 must keep its value at the same position.
                Assert.True(after[i] == 123 || after[i] == before[i]);
            }
        }

        [Fact]
        public void MatchMarksCellsEqualToValue()
        {
            // Every value 1..99 in turn, so those that the matrix holds are among them.
            string input = "3\n" + string.Concat(Enumerable.Range(1, 99).Select(a => "ga\n" + a + "\n")) + "e\n";
            List<int[][]> matrices = Matrices(Run(input));

            for(int a = 1 ; a <= 99 ; a++)
            {
                // matrices[a] must be the 0/1 mask for value a; a cell holding 57 shows 1 only in
                // matrices[57].
                Assert.Equal(matrices[0].Select(row => row.Select(value => value == a ? 1 : 0).ToArray()).ToArray(), matrices[a]);
            }
        }

        [Fact]
        public void SameValuesPrintsEachRepeatWithCount()
        {
            string output = Run("9\neq\ne\n");
            // GroupBy keeps first-occurrence order, so the expected lines list the repeated values
            // in the order they first appear, such as "42 co 2 gia tri giong nhau".
            IEnumerable<string> expected = Matrices(output)[0].SelectMany(row => row).GroupBy(value => value)
                .Where(group => group.Count() > 1).Select(group => group.Key + " co " + group.Count() + " gia tri giong nhau");

            Assert.Equal(expected, Regex.Matches(output, @"^-?\d+ co \d+ gia tri giong nhau$", RegexOptions.Multiline).Select(match => match.Value));
        }

        [Theory]
        [InlineData("p\ns1\ns2\nra\nga\neq\ne\n", "Vui long khoi tao matrix!", 6)]
        [InlineData("abc\ne\n", "Khong the chuyen doi. Vui long Nhap vao gia tri la so!", 1)]
        [InlineData("12\nim\n0\ne\n", "Nhap vao gia tri so trong khoang (0,10):", 2)]
        [InlineData("3\nra\n\ne\n", "Nhap gia tri chua dung! ", 1)]
        public void ErrorsPrintTheirMessage(string input, string message, int times)
        {
            // In the first case each of the six commands before initialization prints the message
            // once. In the third case both 12 and 0 are out of range, giving 2.
            Assert.Equal(times, Regex.Matches(Run(input), Regex.Escape(message)).Count);
        }

        [Fact]
        public void RandomPlantsValueInSmallMatrix()
        {
            string output = Run("2\nra\n7\ne\n");

            Assert.Matches(@"Random \d+ gia tri 7\n", output);
            // Even in a 2x2 matrix, the second printed matrix must contain 7.
            Assert.Contains(7, Matrices(output)[1].SelectMany(row => row));
        }
    }
}
