/*
 * Computes a daily energy figure from age, sex, height, weight and an activity choice, and shows
 * it in calories or kilojoules. The Calculate handler reads each text box in turn into fields,
 * converting feet and inches to centimetres and pounds to kilograms, and stops parsing at the
 * first message stored in Error. It then applies whichever of three formulas is selected,
 * multiplying by exerciseLevelFactor and CalOrKj, which the exercise combo box and the unit radio
 * buttons also set through their own handlers. Key filters on the text boxes limit typing to
 * digits and, in some boxes, one decimal point, and the radio handlers show or hide the height and
 * body-fat inputs that each mode needs.
 */
namespace MetroUI
{
    using System;
    using System.Windows;

    using MahApps.Metro.Controls;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Weight ends up in kilograms and Height_ in centimetres after the conversions in
        /// btnCalculate_Click; like the other fields here, they keep their last values between
        /// clicks.
        /// </summary>
        double Weight = 0;
        double Height_ = 0;
        int Age = 0;
        /// <summary>
        /// Used by the Miffin branch only: +5 when rbMale is checked, otherwise −161.
        /// </summary>
        int genderFactor = 0;
        double exerciseLevelFactor = 0;
        /// <summary>
        /// Empty means no problem so far; each later parsing step in btnCalculate_Click runs only
        /// while it is empty, so only the first failing input is reported.
        /// </summary>
        string Error = "";
        /// <summary>
        /// Multiplier on the final result, set by resultIn: 1 for calories, 4.184 for kilojoules.
        /// It starts at 0, so a result computed before resultIn has run would be 0.
        /// </summary>
        double CalOrKj = 0;
        public MainWindow()
        {
            InitializeComponent();
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void expander1_Expanded(object sender, RoutedEventArgs e)
        {

        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the index raises cbExerciseLevel_SelectionChanged when the index changes, so
            // exerciseLevelFactor starts at 1 instead of its field default of 0.
            cbExerciseLevel.SelectedIndex = 0;
        }

        private void btnCalculate_Click(object sender, RoutedEventArgs e)
        {
            // Clears both labels so that an earlier result or message is not left showing if this
            // run fails or writes nothing.
            Error = "";
            lblError.Content = "";
            lblResult.Content = "";
            // rbFemale is not consulted here: any state other than rbMale being checked gives the
            // −161 offset.
            if (rbMale.IsChecked == true)
            {
                genderFactor = +5;
            }
            else
            {
                genderFactor = -161;
            }
            try
            {
                // Convert.ToInt32 throws on text that is not an integer or is outside the Int32
                // range, and the catch turns both cases into one message. Age keeps its previous
                // value when the box is empty.
                if (string.IsNullOrEmpty(txtAge.Text) == false)
                    Age = Convert.ToInt32(txtAge.Text);
                else
                    Error = "Please enter your age.";
            }
            catch
            {
                Error = "Age is not valid. Only numbers are allowed.";
            }
            // Both values are refreshed on every click because exerciseLevelFactor and CalOrKj
            // start at 0 and would zero the result if no selection event had run yet.
            setExerciseLevelFactor();
            resultIn();
            if (Error == "")
            {
                // Example: 5 feet 10 inches gives 30.48 × 5 + 2.54 × 10 = 152.4 + 25.4 = 177.8 cm.
                if (rbFeet.IsChecked == true)
                {
                    try
                    {
                        // The boxes can still hold the placeholders 'feet' or 'inches' set by the
                        // MouseLeave handlers. Those pass this check, fail to parse and land in
                        // the catch below.
                        if (txtFeet.Text != "" && txtInches.Text != "")
                        {
                            // Parsed with the invariant culture, so '.' is the decimal separator
                            // whatever the system locale is. The key filters allow one '.' in
                            // these boxes.
                            Height_ = (2.54 * Convert.ToDouble(txtInches.Text, System.Globalization.CultureInfo.InvariantCulture)) + (30.48 * Convert.ToDouble(txtFeet.Text, System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            Error = "Please enter feet and inches in Height section.";
                        }
                    }
                    catch
                    {
                        Error = "Feet or Inches are not valid. Only numbers are allowed.";
                    }
                }
            }
            // If neither rbFeet nor rbCMs is checked, Height_ keeps its value from the previous
            // click.
            if (Error == "")
            {
                if (rbCMs.IsChecked == true)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(txtCMs.Text) == false)
                        {
                            // Parsed with the current culture, unlike the feet and inches values.
                            Height_ = Convert.ToDouble(txtCMs.Text);
                        }
                        else
                        {
                            Error = "Please enter centimeters in Height section.";
                        }
                    }
                    catch
                    {
                        Error = "Centimeters is not valid. Only numbers are allowed.";
                    }
                }
            }
            if (Error == "")
            {
                try
                {
                    // If neither rbKilos nor rbPounds is checked, Weight keeps whatever it held
                    // from the last click.
                    if (string.IsNullOrEmpty(txtWeight.Text) == false)
                    {
                        if (rbKilos.IsChecked == true)
                        {
                            Weight = Convert.ToDouble(txtWeight.Text);
                        }
                        if (rbPounds.IsChecked == true)
                        {
                            // Example: 154 pounds / 2.2 = 70 kg.
                            Weight = Convert.ToDouble(txtWeight.Text) / 2.2;
                        }
                    }
                    else
                    {
                        Error = "Please enter your weight.";
                    }
                }
                catch
                {
                    Error = "Weight is not valid. Only numbers are allowed.";
                }
            }
            if (Error == "")
            {
                // Example with factor 1 and calories: male, 70 kg, 175 cm, 30 years gives 700 +
                // 1093.75 − 150 + 5 = 1648.75, which Math.Round makes 1649.
                if (rbMiffin.IsChecked == true)
                {                    
                    lblResult.Content = Math.Round(((10 * Weight) + (6.25 * Height_) - (5 * Age) + genderFactor) * exerciseLevelFactor * CalOrKj).ToString();
                }
                if (rbKatch.IsChecked == true)
                {
                    try
                    {
                        if (txtBodyFat.Text != "")
                        {
                            // Whole numbers only, so text such as 20.5 throws and reaches the
                            // catch. Example: 80 kg at 20 percent gives 80 × 80 / 100 = 64 kg
                            // fat-free mass, then 370 + 21.6 × 64 = 1752.4, shown as 1752 with
                            // factor 1.
                            int bodyFat = Convert.ToInt32(txtBodyFat.Text);
                            double fatFreeMass = Weight * (100 - bodyFat) / 100;
                            lblResult.Content = Math.Round((370 + (21.6 * fatFreeMass)) * exerciseLevelFactor * CalOrKj).ToString();
                        }
                        else
                        {
                            // Body-fat messages go straight to lblError and not to Error;
                            // lblResult stays cleared.
                            lblError.Content = "Please enter ' Body Fat% '";
                        }
                    }
                    catch
                    {
                        // Covers both the FormatException and the OverflowException that
                        // Convert.ToInt32 can throw.
                        lblError.Content = "Body Fat% is not valid. Only numbers are allowed.";
                    }
                }
                if (rbHarris.IsChecked == true)
                {                    
                    if (rbMale.IsChecked == true)
                    {
                        // Male constants. For 70 kg, 175 cm, 30 years: 66.5 + 962.5 + 875.525 −
                        // 202.65 = 1701.875 before the activity factor.
                        lblResult.Content = Math.Round((66.5 + (13.75 * Weight) + (5.003 * Height_) - (6.755 * Age)) * exerciseLevelFactor * CalOrKj).ToString();
                    }
                    // Example: female, 60 kg, 165 cm, 30 years gives 655.1 + 573.78 + 305.25 −
                    // 140.28 = 1393.85, shown as 1394 with factor 1 and calories.
                    if (rbFemale.IsChecked == true)
                    {
                        lblResult.Content = Math.Round((655.1 + (9.563 * Weight) + (1.85 * Height_) - (4.676 * Age)) * exerciseLevelFactor * CalOrKj).ToString();
                    }
                }
            }
            else
            {
                // Shows the first age, height or weight message; no formula runs in this case.
                lblError.Content = Error;
            }
        }

        /// <summary>
        /// Maps the combo box position to a multiplier, from 1 at index 0 up to 1.9 at index 8. Any
        /// other index, including −1 when nothing is selected, leaves the previous value, which is
        /// 0 before the first selection.
        /// </summary>
        private void setExerciseLevelFactor()
        {
            if (cbExerciseLevel.SelectedIndex == 0)
            {
                exerciseLevelFactor = 1;
            }
            if (cbExerciseLevel.SelectedIndex == 1)
            {
                exerciseLevelFactor = 1.2;
            } 
            if (cbExerciseLevel.SelectedIndex == 2)
            {
                exerciseLevelFactor = 1.375;
            } 
            if (cbExerciseLevel.SelectedIndex == 3)
            {
                exerciseLevelFactor = 1.4187;
            } 
            if (cbExerciseLevel.SelectedIndex == 4)
            {
                exerciseLevelFactor = 1.4625;
            } 
            if (cbExerciseLevel.SelectedIndex == 5)
            {
                exerciseLevelFactor = 1.55;
            } 
            if (cbExerciseLevel.SelectedIndex == 6)
            {
                exerciseLevelFactor = 1.6375;
            } 
            if (cbExerciseLevel.SelectedIndex == 7)
            {
                exerciseLevelFactor = 1.725;
            } 
            if (cbExerciseLevel.SelectedIndex == 8)
            {
                exerciseLevelFactor = 1.9;
            } 
        }

        /// <summary>
        /// KeyInterop.VirtualKeyFromKey gives the Win32 virtual-key code. For the top-row digit
        /// keys that code equals the character code of '0' to '9', so Char.IsDigit accepts them,
        /// while number-pad keys map to other codes and are rejected. Because &amp;&amp; binds
        /// tighter than ||, the test is (not a digit and not Backspace) or Space, and setting
        /// Handled stops the key from reaching the box.
        /// </summary>
        private void txtAge_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same digit and Backspace test as txtAge_PreviewKeyDown, except that OemPeriod gets past
        /// the first check. The second check then blocks it when the text already contains '.', so
        /// at most one point can be typed.
        /// </summary>
        private void txtFeet_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                if (e.Key != System.Windows.Input.Key.OemPeriod)
                {
                    e.Handled = true;
                }
            }
            if (e.Key == System.Windows.Input.Key.OemPeriod)
            {
                if ((sender as System.Windows.Controls.TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Identical to txtFeet_PreviewKeyDown; it reads the text through the sender cast, so it
        /// works for whichever TextBox it is attached to.
        /// </summary>
        private void txtInches_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                if (e.Key != System.Windows.Input.Key.OemPeriod)
                {
                    e.Handled = true;
                }
            }
            if (e.Key == System.Windows.Input.Key.OemPeriod)
            {
                if ((sender as System.Windows.Controls.TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Same one-decimal-point filter as txtFeet_PreviewKeyDown, reading the text from the
        /// sender.
        /// </summary>
        private void textBox3_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                if (e.Key != System.Windows.Input.Key.OemPeriod)
                {
                    e.Handled = true;
                }
            }
            if (e.Key == System.Windows.Input.Key.OemPeriod)
            {
                if ((sender as System.Windows.Controls.TextBox).Text.IndexOf('.') > -1)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Lets through digits and Backspace only, which fits the Convert.ToInt32 parse of body fat
        /// in btnCalculate_Click.
        /// </summary>
        private void txtBodyFat_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Digits and Backspace only, so no decimal point can be typed for the weight.
        /// </summary>
        private void txtWeight_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same whole-number filter as txtAge_PreviewKeyDown.
        /// </summary>
        private void txtCMs_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!Char.IsDigit((Char)System.Windows.Input.KeyInterop.VirtualKeyFromKey(e.Key)) && e.Key != System.Windows.Input.Key.Back || e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }

        private void rbFeet_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can be raised while InitializeComponent is still loading the XAML, before
            // later controls are assigned, so this null guard skips that early call.
            if (txtFeet != null && txtInches != null && txtCMs != null)
            {
                if (rbFeet.IsChecked == true)
                {
                    // Hidden rather than Collapsed, so the hidden box still keeps its layout
                    // space.
                    txtFeet.Visibility = Visibility.Visible;
                    txtInches.Visibility = Visibility.Visible;
                    txtCMs.Visibility = Visibility.Hidden;
                }
            }
        }

        private void rbCMs_Checked(object sender, RoutedEventArgs e)
        {
            if (txtFeet != null && txtInches != null && txtCMs != null)
            {
                if (rbCMs.IsChecked == true)
                {
                    txtFeet.Visibility = Visibility.Hidden;
                    txtInches.Visibility = Visibility.Hidden;
                    txtCMs.Visibility = Visibility.Visible;
                }
            }
        }

        private void rbMiffin_Checked(object sender, RoutedEventArgs e)
        {
            // Same early-call guard as rbFeet_Checked. Only the rbKatch mode uses body fat, so
            // this handler and rbHarris_Checked hide the body-fat input.
            if (lblBodyFat != null && txtBodyFat != null)
            {
                if (rbMiffin.IsChecked == true)
                {
                    lblBodyFat.Visibility = Visibility.Hidden;
                    txtBodyFat.Visibility = Visibility.Hidden;
                }
            }
        }

        private void rbKatch_Checked(object sender, RoutedEventArgs e)
        {
            if (lblBodyFat != null && txtBodyFat != null)
            {
                if (rbKatch.IsChecked == true)
                {
                    lblBodyFat.Visibility = Visibility.Visible;
                    txtBodyFat.Visibility = Visibility.Visible;
                }
            }
        }

        private void rbHarris_Checked(object sender, RoutedEventArgs e)
        {
            if (lblBodyFat != null && txtBodyFat != null)
            {
                if (rbHarris.IsChecked == true)
                {
                    lblBodyFat.Visibility = Visibility.Hidden;
                    txtBodyFat.Visibility = Visibility.Hidden;
                }
            }
        }

        private void cbExerciseLevel_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Keeps exerciseLevelFactor current as the choice changes; btnCalculate_Click also
            // recomputes it.
            setExerciseLevelFactor();
        }

        /// <summary>
        /// Clears the silver placeholder 'feet' on hover so a number can be typed in black; text
        /// the user typed is left alone.
        /// </summary>
        private void txtFeet_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (txtFeet.Text == "feet")
            {
                txtFeet.Text = "";
                txtFeet.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        /// <summary>
        /// Restores the placeholder when the pointer leaves an empty box. The placeholder is real
        /// text, so it reaches btnCalculate_Click if it is still there.
        /// </summary>
        private void txtFeet_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (txtFeet.Text == "")
            {
                txtFeet.Text = "feet";
                txtFeet.Foreground = System.Windows.Media.Brushes.Silver;
            }
        }

        /// <summary>
        /// Same placeholder handling as txtFeet_MouseEnter, using the word 'inches'.
        /// </summary>
        private void txtInches_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (txtInches.Text == "inches")
            {
                txtInches.Text = "";
                txtInches.Foreground = System.Windows.Media.Brushes.Black;
            }
        }

        private void txtInches_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (txtInches.Text == "")
            {
                txtInches.Text = "inches";
                txtInches.Foreground = System.Windows.Media.Brushes.Silver;
            }
        }

        /// <summary>
        /// Both unit radio buttons call resultIn, which reads the current state of both buttons
        /// rather than the sender.
        /// </summary>
        private void rbCalories_Checked(object sender, RoutedEventArgs e)
        {
            resultIn();
        }

        private void rbKilojoules_Checked(object sender, RoutedEventArgs e)
        {
            resultIn();
        }

        /// <summary>
        /// Sets both the unit label and the CalOrKj multiplier. The null guard covers calls made
        /// during InitializeComponent; if neither button is checked, CalOrKj stays as it was.
        /// </summary>
        private void resultIn()
        {
            if (rbKilojoules != null && rbCalories != null)
            {
                if (rbCalories.IsChecked == true)
                {
                    lblResultType.Content = "CALORIES/DAY";
                    CalOrKj = 1;
                }
                if (rbKilojoules.IsChecked == true)
                {
                    lblResultType.Content = "KILOJOULES/DAY";
                    // The result is multiplied by this value. A 2000 calorie result is shown as
                    // 8368 kilojoules.
                    CalOrKj = 4.184;
                }
            }
        }
    }
}
