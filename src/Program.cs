/*
 * A console menu loop keeps one square integer matrix of order 1 to 9 and reads a command on each
 * pass: create a random matrix, overwrite random cells with a typed value, build a 0/1 mask of
 * cells equal to a value, print the matrix sorted up or down, print repeated values, or print it.
 * Main holds the matrix and its order in locals and passes both to static helpers. Every helper
 * except the sort reads its own extra input from the console. Parsing errors from any of them
 * reach the single catch in Main, which prints a message and leaves the loop running.
 */
using System;

namespace quicksort
{
    class MainClass
    {
        public static void Main(string[] args)
        {
            // Starts as an empty 0x0 matrix, and max stays 0 until a valid order is entered. Each
            // command that needs data checks max rather than the array.
            int [,] array = new int [0,0];
            // Order of the current matrix. 0 means none has been created yet, and 1 to 9 once one
            // has.
            int max = 0 ;
            bool flag = true;

            while(flag)
            {
            
                Console.WriteLine("-----------------menu-------------------");
                Console.WriteLine("n (0,10) = start matrix");
                Console.WriteLine("'e' = to exit.");

                Console.WriteLine("'im' = init matrix.");
                Console.WriteLine("'ra' = Random value matrix.");
                Console.WriteLine("'ga' = Khoi tao matran don vi khop voi gia tri a.");

                Console.WriteLine("'s1' = Sap xep tang.");
                Console.WriteLine("'s2' = Sap xep giam.");
                Console.WriteLine("'eq' = Xuat cac gia tri giong nhau.");
                Console.WriteLine("'p' = print.");

                Console.WriteLine("-------------------------------------");
                Console.Write("Nhap vao gia tri:");
                // Commands are matched by exact string equality, so case and surrounding spaces
                // matter. "E" or " p" falls through to the numeric branch and fails to parse.
                string str = Console.ReadLine();

                if(!string.IsNullOrEmpty(str))
                {
                    // Convert.ToInt32 here and in the helpers throws on non-numeric or
                    // out-of-range text. The catch below turns that into a message, and the loop
                    // then redraws the menu.
                    try
                    {
                        if(str == "e")
                        {
                            flag = false;
                            // The break leaves the while loop at once, so setting flag beforehand
                            // has no further effect on control flow here.
                            break;
                        }
                        else if(str == "im")
                        {
                            Console.Write("Nhap vao gia tri so n (0,10):");
                            str = Console.ReadLine();
                            int size = Convert.ToInt32(str);

                            // Only orders 1 to 9 are accepted, which matches the bounds checked
                            // again inside InitArray and PrintArray.
                            if(size > 0 && size < 10)
                            {
                                max = size;
                                Console.WriteLine("Init Matrix cap : {0}",max);
                                // Creating a new matrix replaces the previous one entirely, and
                                // any cells set by "ra" are lost.
                                array = InitArray(max);
                                Console.WriteLine("Result Matrix");
                                PrintArray(array,max);
                            }
                            else
                            {
                                Console.WriteLine("Nhap vao gia tri so trong khoang (0,10):");
                            }
                        }
                        else if(str == "s1")
                        {
                            Console.WriteLine("Sap xep tang!");
                            if(max <= 0)
                            {
                                Console.WriteLine("Vui long khoi tao matrix!");
                                // The continue is inside the try but still skips to the next pass
                                // of the outer while loop, redrawing the menu.
                                continue;
                            }
                            // SortArray2D returns a new matrix, so the stored array keeps its
                            // original order. A later "p" prints it unsorted.
                            PrintArray(SortArray2D(array,max,false),max);
                        }
                        else if(str == "s2")
                        {
                            Console.WriteLine("Sap xep giam!");
                            if(max <= 0)
                            {
                                Console.WriteLine("Vui long khoi tao matrix!");
                                continue;
                            }
                            PrintArray(SortArray2D(array,max,true),max);
                        }
                        else if(str == "p")
                        {
                            Console.WriteLine("Print!");
                            if(max <= 0)
                            {
                                Console.WriteLine("Vui long khoi tao matrix!");
                                continue;
                            }
                            PrintArray(array,max);
                        }
                        else if(str == "ra")
                        {
                            Console.WriteLine("Random gia tri ngau nhien voi a!");
                            if(max <= 0)
                            {
                                Console.WriteLine("Vui long khoi tao matrix!");
                                continue;
                            }
                            // Random.Next(2, 6) excludes the upper bound, so 2 to 5 writes are
                            // made. This call does change the stored matrix.
                            RandomMatrixValue(ref array,max,2,6);
                            PrintArray(array,max);
                        }
                        else if(str == "ga")
                        {
                            Console.WriteLine("Khoi tao matran don vi khop voi gia tri a!");
                            if(max <= 0)
                            {
                                Console.WriteLine("Vui long khoi tao matrix!");
                                continue;
                            }
                            // Null comes back when the typed value is empty, and then nothing is
                            // printed.
                            int [,] arrayHasValue = GetMatrixHasValue(array,max);
                            if(arrayHasValue != null)
                            {
                                PrintArray(arrayHasValue,max);
                            }
                        }
                        else if(str == "eq")
                        {
                            Console.WriteLine("Xuat cac gia tri giong nhau tu matrix!");
                            if(max <= 0)
                            {
                                Console.WriteLine("Vui long khoi tao matrix!");
                                continue;
                            }
                            GetSameValue(array,max);
                        }
                        else
                        {
                            // Any other non-empty text is treated as a matrix order. Typing "4"
                            // does the same as "im" followed by 4, and "abc" ends in the catch
                            // below.
                            int size = Convert.ToInt32(str);
                            if(size > 0 && size < 10)
                            {
                                max = size;
                                Console.WriteLine("Init Matrix cap : {0}",max);
                                array = InitArray(max);
                                Console.WriteLine("Result Matrix");
                                PrintArray(array,max);
                            }
                            else
                            {
                                Console.WriteLine("Nhap vao gia tri so trong khoang (0,10):");
                            }
                        }
                        
                    }
                    catch(Exception) 
                    {  

                        Console.WriteLine("Khong the chuyen doi. Vui long Nhap vao gia tri la so!");
                    }
  
                   
                }
                
            }
            
        }//main

// array 2d----------------------------------------------------
        private static int [,] InitArray(int n)
        {
            // A new Random is created per call, so each "im" gives a fresh matrix.
            Random random = new Random();
            
            if(n > 0 && n < 10 )
            {
                int [,] array = new int [n , n];
                for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        // Next(1, 100) yields 1 to 99, so freshly created cells always fit the
                        // two-digit print format.
                        array[i,j] = random.Next(1,100);
                    }
                }
                return array;
            }
            // Callers check the order before calling, so this null is not reached from Main.
            return null;
        }

        /// <summary>
        /// Reads a value a and writes it into randomly chosen cells of the matrix in place. Its
        /// count of writes is drawn from [from, end).
        /// </summary>
        private static void RandomMatrixValue(ref int [,] array, int n 
                                    , int from,int end)
        {
            int value_a = 0;
            Console.Write("Nhap gia tri matrix a= ");
            string str = Console.ReadLine();
            if(string.IsNullOrEmpty(str))
            {
                Console.WriteLine("Nhap gia tri chua dung! ");
                return;
            }
            // Empty input returns early, but non-numeric input throws here and is caught in Main,
            // leaving the matrix unchanged.
            value_a = Convert.ToInt32(str);

            if(n > 0 && n < 10)
            {
                Random random = new Random();
                
                int countRandom = random.Next(from,end);
                Console.WriteLine("Random {0} gia tri {1}",countRandom,value_a);

                
                for(int j = 0 ; j < countRandom ; j++)
                {
                    // Positions are drawn independently and may repeat. Three draws can land on
                    // the same cell, so fewer than countRandom cells may actually hold a.
                    int i = random.Next(0,n) , k = random.Next(0,n); 
                    
                    array[i, k] = value_a;
                }
            }

            
        }

        private static void PrintArray(int [,] array, int n)
        {
            // Prints nothing for orders outside 1 to 9. The order is taken from the caller, not
            // from the array's own dimensions.
            if(n > 0 && n < 10)
            {
                for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        // {0:00} pads to two digits. Values of 100 or more, and negative values,
                        // print wider and break the column alignment.
                        Console.Write("{0:00} ",array[i,j]);
                        
                    }
                    Console.WriteLine();
                }
            }

        }

        /// <summary>
        /// Returns a new matrix of the same order that marks with 1 each cell equal to a typed
        /// value and with 0 every other cell. The input matrix is not modified.
        /// </summary>
        static int [,] GetMatrixHasValue(int [,] array, int n)
        {
            
            if(n > 0 && n < 10)
            {
                int value_a = 0;
                Console.Write("Nhap gia tri matrix a= ");
                string str = Console.ReadLine();
                if(string.IsNullOrEmpty(str))
                {
                    Console.WriteLine("Nhap gia tri chua dung! ");
                    return null;
                }
                value_a = Convert.ToInt32(str);

                
                int [,] arrayNew = new int [n , n];
                for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        // For example, with row 3, 7, 3 and a = 3, the mask row is 1, 0, 1.
                        if(array[i,j] == value_a)
                        {
                            arrayNew[i,j] = 1;
                        }
                        else
                        {
                            arrayNew[i,j] = 0;
                        }
                    }
                }
                return arrayNew;
            }
            return null;

        }

        /// <summary>
        /// Sorts all n*n cells as one sequence and refills them row by row. The smallest value
        /// lands top-left for ascending, and rows continue the sorted order.
        /// </summary>
        private static int [,] SortArray2D(int [,] array , int n , bool isDesc)
        {
            if(n > 0)
            {
                int [,] array_sort = new int [n , n];
                // array_out is a fresh flat buffer, so sorting it in place leaves the caller's
                // matrix untouched.
                int [] array_out = new int[n*n]; 
                int count = 0;


                for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        // Row-major flattening: cell (i, j) goes to index i*n + j, which the
                        // refill loop below reverses.
                        array_out[count] = array[i,j];
                        count ++;
                    }
                }

                // SortArray sorts array_out in place and returns that same array, so the
                // reassignment keeps the same reference.
                array_out = SortArray(array_out, n * n , isDesc);
                count = 0;

                for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        array_sort[i,j] = array_out[count];
                        count ++;
                    }
                }
                return array_sort;
            }
            return null;
        }

        /// <summary>
        /// Insertion sort over the first n elements, done in place. It is stable and takes
        /// quadratic time, which is fine for at most 81 elements here.
        /// </summary>
        private static int [] SortArray(int [] array,int n, bool isDesc)
        {
            if(n < 0)
            {
                return null;
            }
            int x;
            int i, j;

            //descending.
            if(isDesc)
            {
                
                for (i = 0; i < n; i++)
                {
                    x = array[i];
                    j = i - 1;
      
                    // Descending order shifts smaller elements right. With 3, 8, 5 the 8 moves
                    // left past 3, giving 8, 3, 5, and the 5 then moves past 3 to give 8, 5, 3.
                    while (j >= 0 && array[j] < x)
                    {
                        array[j + 1] = array[j];
                        j = j - 1;
                    }
                    // j stops one before the insert position: either -1 or at the first element
                    // not smaller than x.
                    array[j + 1] = x;
                }
                return array;
            }

            //accsending
            for (i = 0; i < n; i++)
            {
                x = array[i];
                j = i - 1;
      
                // Strict > leaves equal elements where they are, which keeps the sort stable.
                while (j >= 0 && array[j] > x)
                {
                    array[j + 1] = array[j];
                    j = j - 1;
                }
                array[j + 1] = x;
            }
            return array;


        }//end sort

        /// <summary>
        /// Prints each value that occurs more than once along with how many times it occurs. Each
        /// value is reported once, and the order follows the value's first position in row-major
        /// order.
        /// </summary>
        private static void GetSameValue(int [,] array , int n)
        {
            if(n < 0)
            {
                return ;
            }
            // The -1 markers below go into a copy, so the matrix held by Main stays as it was.
            array = (int [,])array.Clone();
            // repeats first holds a flat row-major copy of every cell, taken before any cell is
            // overwritten, so each pass still reads the original value as its target.
            int [] repeats = new int [n*n]; 
            int count = 0;

            int target = 0;

            //khoi tao truoc gia tri de so sanh
            for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        repeats[count] = array[i,j];
                        count ++;
                    }
                }

            count = 0;

            // Each pass counts how often repeats[count] occurs in the matrix. Every match after the
            // first is set to -1 in the copy, so a later pass on the same value finds
            // only one match and records 0. For example, with cells 5, 5, 7 the first pass gives
            // repeats = {2, ...} and leaves 5, -1, 7. The second pass finds one 5 and records 0.
            while(count < (n*n) )
            {
                

                // The target is always an original cell value, even after earlier passes have
                // replaced some matrix cells with -1.
                target = repeats[count];
                
                int value = 0;

                for(int i = 0 ; i < n ; i ++) 
                {
                    for(int j = 0 ; j < n ; j++)
                    {
                        if(target == array[i,j])
                        {
                            value ++;
                            if(value > 1)
                            {
                                array[i,j] = -1;
                            }
                        }
                    }
                }
                // Values seen only once get 0, so the final loop skips them just like the later
                // duplicates.
                if(value > 1)
                {
                    repeats[count] = value;
                }
                else{
                    repeats[count] = 0;

                }
                count ++;
            }

            count = 0;

            // Non-zero counts sit only at a value's first row-major position. That cell was
            // matched first in its own pass and never set to -1, so array[i,j] prints the original
            // value.
            for(int i = 0 ; i < n ; i ++) 
            {
                for(int j = 0 ; j < n ; j++)
                {
                    if(repeats[count] > 1 )
                    {
                        Console.WriteLine("{0} co {1} gia tri giong nhau", array[i,j] ,repeats[count]);
                    }
                    
                    count ++;
                }
            }
        }

    }//class
}//name space
