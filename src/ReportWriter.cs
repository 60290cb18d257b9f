/*
 * Reads one block of fixed-layout text from an input stream, cuts numeric fields out of it by
 * character position, derives figures from them and writes a labelled text report to an output
 * stream. Both entry points prepend a StringVault string to the text they read, so every Substring
 * position counts from the start of that prefix. Field positions, lengths, constants and label
 * formats come from IntConstants, StringVault and ContextCodes calls, and several sections choose
 * their order of steps through XOR-keyed state loops. The class keeps no state of its own, and
 * each method ends by flushing its writer and setting output.Position.
 */
using System.IO;

/// <summary>
/// Stateless helper. Each report is built entirely from the input text passed in, and nothing
/// carries over between calls.
/// </summary>
internal static class ReportWriter
{
    /// <summary>
    /// Writes a header of caption, name and injector type, then a type-dependent block of four
    /// lines. Three state-loop sections follow, each ending in a limit/excess pair or an
    /// offset-corrected figure, and then two fixed field blocks with a similar pair. An input text
    /// shorter than the largest field position makes Substring throw ArgumentOutOfRangeException,
    /// and a field that isn't numeric makes Parse throw FormatException.
    /// </summary>
    public static void WriteInjectorReport(string name, string caption, Stream input, Stream output)
    {
        // value holds the field most recently parsed and result the figure about to be printed.
        // Both are reused by every section, so each printed line shows whatever the last
        // assignment left in them.
        double value = 0;
        double result = 0;

        StreamReader reader = new StreamReader(input);
        // Moves the input stream before anything is read, using an offset and an origin both taken
        // from IntConstants.cvd(2). The reader has buffered nothing yet, so ReadToEnd starts from
        // the new position. A non-seekable stream throws NotSupportedException here.
        reader.BaseStream.Seek(IntConstants.cvd(2), (SeekOrigin)IntConstants.cvd(2));
        // Because of this prefix, every offset passed to Substring below includes the prefix's
        // length. Changing the prefix string shifts every field.
        string line = StringVault.GetString(9369) + reader.ReadToEnd();

        // The writer is never disposed, so the output stream stays open for the caller once the
        // method returns.
        StreamWriter writer = new StreamWriter(output);
        // Applies the same seek to the output before the first write, so the report text starts at
        // that position.
        writer.BaseStream.Seek(IntConstants.cvd(2), (SeekOrigin)IntConstants.cvd(2));

        // int.Parse and double.Parse with default styles accept leading and trailing spaces, so
        // space-padded fields parse. The double fields use the current culture's decimal
        // separator.
        int code = int.Parse(line.Substring(IntConstants.cvd(91), IntConstants.cvd(4)));
        // Only a code equal to IntConstants.cvd(1) selects type cvd(4). Every other code,
        // including 0, 3 and 4, selects type cvd(2). The later branches test the type against 0
        // and against cvd(4).
        ZALVOTRA.InjectorType type = (ZALVOTRA.InjectorType)(code == IntConstants.cvd(1) ? IntConstants.cvd(4) : IntConstants.cvd(2));
        // The offsets, limit and measured keep dfj(0) unless a branch assigns them. firstOffset
        // and secondOffset are set only in the type-cvd(4) header branch and are read only in the
        // later type-cvd(4) measured formulas.
        double firstOffset = IntConstants.dfj(0);
        double secondOffset = IntConstants.dfj(0);
        double limit = IntConstants.dfj(0);
        double measured = IntConstants.dfj(0);

        // Each WriteLine uses a vault string as a composite format, with the argument going into
        // its placeholder. For an enum, ToString gives the member name, or the number when the
        // value matches no defined member.
        writer.WriteLine(StringVault.GetString(9371), caption);
        writer.WriteLine(StringVault.GetString(9389), name);
        writer.WriteLine(StringVault.GetString(9407), type.ToString());
        writer.WriteLine();

        // The enum compares with the literal 0 through C#'s implicit zero conversion. In this
        // branch only codes 0, 3 and 4 print in the switch blocks, so any other code prints none
        // of their lines.
        if (type == 0)
        {
            switch (code)
            {
                case 0:
                    writer.WriteLine(StringVault.GetString(9425));
                    break;
                case 3:
                    // The field is a single character, so it holds one digit. For code 3, a field
                    // of "7" prints 7 + dfj(1), while code 4 prints the digit as read.
                    value = double.Parse(line.Substring(IntConstants.cvd(50), IntConstants.cvd(1)));
                    result = value + IntConstants.dfj(1);
                    writer.WriteLine(StringVault.GetString(9441), result.ToString());
                    break;
                case 4:
                    value = double.Parse(line.Substring(IntConstants.cvd(50), IntConstants.cvd(1)));
                    result = value;
                    writer.WriteLine(StringVault.GetString(9441), result.ToString());
                    break;
            }

            // This block runs after the first switch, so code 0 prints both fixed lines in
            // sequence.
            if (code == 0)
            {
                writer.WriteLine(StringVault.GetString(9456));
            }
            else if ((uint)(code - IntConstants.cvd(5)) <= (uint)IntConstants.cvd(4))
            {
                // Reached when the unsigned test above passes. Subtracting the lower bound and
                // casting to uint lets one comparison cover cvd(5) through cvd(5)+cvd(4)
                // inclusive: a code one below the bound wraps to uint.MaxValue and fails.
                value = double.Parse(line.Substring(IntConstants.cvd(54), IntConstants.cvd(1)));
                result = value;
                writer.WriteLine(StringVault.GetString(9987), result.ToString());
            }

            // Reads the digit at cvd(108). Code 3 adds dfj(2), and code 4 adds dfj(2) and then
            // scales by dfj(3)/dfj(4).
            switch (code)
            {
                case 0:
                    writer.WriteLine(StringVault.GetString(10004));
                    break;
                case 3:
                    value = double.Parse(line.Substring(IntConstants.cvd(108), IntConstants.cvd(1)));
                    result = value + IntConstants.dfj(2);
                    writer.WriteLine(StringVault.GetString(10025), result.ToString());
                    break;
                case 4:
                    value = double.Parse(line.Substring(IntConstants.cvd(108), IntConstants.cvd(1)));
                    // The multiply runs before the divide, left to right, in double, so no integer
                    // truncation happens.
                    result = IntConstants.dfj(3) * (value + IntConstants.dfj(2)) / IntConstants.dfj(4);
                    writer.WriteLine(StringVault.GetString(10025), result.ToString());
                    break;
            }

            switch (code)
            {
                case 0:
                    writer.WriteLine(StringVault.GetString(10045));
                    break;
                case 3:
                    value = double.Parse(line.Substring(IntConstants.cvd(98), IntConstants.cvd(1)));
                    result = value + IntConstants.dfj(5);
                    writer.WriteLine(StringVault.GetString(10061), result.ToString());
                    break;
                case 4:
                    value = double.Parse(line.Substring(IntConstants.cvd(98), IntConstants.cvd(1)));
                    result = value + IntConstants.dfj(6);
                    writer.WriteLine(StringVault.GetString(10061), result.ToString());
                    break;
            }

            // Code 0 prints the fixed figure dfj(7). Codes 3 and 4 read a five-character field,
            // which can hold a decimal point. They subtract different base values, dfj(8) and
            // dfj(10), then multiply by the same dfj(9).
            switch (code)
            {
                case 0:
                    result = IntConstants.dfj(7);
                    writer.WriteLine(StringVault.GetString(10079), result.ToString());
                    break;
                case 3:
                    value = double.Parse(line.Substring(IntConstants.cvd(111), IntConstants.cvd(5)));
                    result = (value - IntConstants.dfj(8)) * IntConstants.dfj(9);
                    writer.WriteLine(StringVault.GetString(10079), result.ToString());
                    break;
                case 4:
                    value = double.Parse(line.Substring(IntConstants.cvd(111), IntConstants.cvd(5)));
                    result = (value - IntConstants.dfj(10)) * IntConstants.dfj(9);
                    writer.WriteLine(StringVault.GetString(10079), result.ToString());
                    break;
            }
        }
        else if ((int)type == IntConstants.cvd(4))
        {
            // The type-cvd(4) header turns two five-character fields into offsets of the form
            // dfj(11) - field/dfj(12) and keeps them for the measured formulas in the later
            // sections.
            value = double.Parse(line.Substring(IntConstants.cvd(50), IntConstants.cvd(5)));
            firstOffset = IntConstants.dfj(11) - value / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(10099), firstOffset.ToString());
            value = double.Parse(line.Substring(IntConstants.cvd(86), IntConstants.cvd(5)));
            secondOffset = IntConstants.dfj(11) - value / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(10115), secondOffset.ToString());
            value = double.Parse(line.Substring(IntConstants.cvd(98), IntConstants.cvd(5)));
            // Uses the same (field - base) * dfj(9) shape as the code-3/4 rows of the other
            // branch, with dfj(13) as the base.
            result = (value - IntConstants.dfj(13)) * IntConstants.dfj(9);
            writer.WriteLine(StringVault.GetString(10079), result.ToString());
        }

        writer.WriteLine();

        // continuous selects which follow-up block runs after the loop. It becomes true only in
        // the case that finds type == 0, and the other stopping case clears it.
        bool continuous = false;
        bool running = true;
        // The seed is the starting point of the chain. The default case restores it, so an
        // unmatched state restarts the chain instead of stopping it.
        int state = IntConstants.cvd(33);
        while (running)
        {
            // Each pass XORs the state with the key and switches on the outcome. The literal
            // assigned in a case is the pre-XOR state for the next pass, so the run order follows
            // the key, not the textual order of the cases. The loop ends only through case 101 or
            // 113.
            state ^= IntConstants.cvd(72);
            switch (state)
            {
                case 100:
                    // Each chain step is one action: read a field into value, copy or scale it
                    // into result, or print result. Reordering the steps makes a print show a
                    // stale result.
                    value = double.Parse(line.Substring(IntConstants.cvd(132), IntConstants.cvd(6)));
                    state = 4;
                    break;
                case 101:
                    if (type == 0)
                    {
                        continuous = true;
                        running = false;
                    }
                    else
                    {
                        state = 24;
                    }
                    break;
                case 102:
                    result = value;
                    state = 1;
                    break;
                case 103:
                    writer.WriteLine(StringVault.GetString(10130), result.ToString());
                    state = 5;
                    break;
                case 104:
                    writer.WriteLine(StringVault.GetString(10159), result.ToString());
                    state = 13;
                    break;
                case 105:
                    value = double.Parse(line.Substring(IntConstants.cvd(134), IntConstants.cvd(6)));
                    state = 6;
                    break;
                case 106:
                    result = value;
                    state = 7;
                    break;
                case 107:
                    writer.WriteLine(StringVault.GetString(10193), result.ToString());
                    state = 12;
                    break;
                case 108:
                    value = double.Parse(line.Substring(IntConstants.cvd(133), IntConstants.cvd(6)));
                    state = 3;
                    break;
                case 109:
                    result = value;
                    state = 14;
                    break;
                case 110:
                    writer.WriteLine(StringVault.GetString(10225), result.ToString());
                    state = 0;
                    break;
                case 111:
                    // Scales the last field read by dfj(6) before the following print case shows
                    // it.
                    result = value * IntConstants.dfj(6);
                    state = 2;
                    break;
                case 112:
                    value = double.Parse(line.Substring(IntConstants.cvd(131), IntConstants.cvd(6)));
                    state = IntConstants.cvd(17);
                    break;
                case 113:
                    continuous = false;
                    running = false;
                    break;
                // Any XOR outcome without a case lands here and restarts from the seed. If a seed
                // or key change made neither stopping case reachable, the loop would never end.
                default:
                    state = IntConstants.cvd(33);
                    break;
            }
        }

        // Runs only for type 0. measured comes from field cvd(135), and the limit comes from field
        // cvd(136), the same position used by every later limit block.
        if (continuous)
        {
            measured = double.Parse(line.Substring(IntConstants.cvd(135), IntConstants.cvd(6)));
            value = double.Parse(line.Substring(IntConstants.cvd(136), IntConstants.cvd(6)));
            // Code 3 takes the field as the limit, while codes 0 and 4 take the lesser of measured
            // and the field. Any other code prints no limit line.
            switch (code)
            {
                case 3:
                    limit = value;
                    writer.WriteLine(StringVault.GetString(9747), limit.ToString());
                    break;
                case 0:
                case 4:
                    limit = measured < value ? measured : value;
                    writer.WriteLine(StringVault.GetString(9747), limit.ToString());
                    break;
            }
            switch (code)
            {
                case 3:
                    // The excess is dfj(0) when measured is below the limit. For example, measured
                    // 12 with limit 8 gives 4, and measured 6 with limit 8 gives dfj(0).
                    result = measured < limit ? IntConstants.dfj(0) : measured - limit;
                    writer.WriteLine(StringVault.GetString(9774), result.ToString());
                    break;
                case 0:
                case 4:
                    // Codes 0 and 4 subtract the fixed dfj(14) rather than the limit when measured
                    // is not below it.
                    result = measured < limit ? IntConstants.dfj(0) : measured - IntConstants.dfj(14);
                    writer.WriteLine(StringVault.GetString(9774), result.ToString());
                    break;
            }
        }
        else if ((int)type == IntConstants.cvd(4))
        {
            // For type cvd(4), combines the raw field with dfj(15) and both header offsets, then
            // divides the sum by dfj(12). A type that is neither 0 nor cvd(4) prints nothing in
            // this slot.
            value = double.Parse(line.Substring(IntConstants.cvd(135), IntConstants.cvd(6)));
            measured = (value + IntConstants.dfj(15) + firstOffset + secondOffset) / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(9774), measured.ToString());
        }

        writer.WriteLine();

        continuous = false;
        running = true;
        // The second section uses the same keyed-loop scheme with seed cvd(8) and key cvd(120). It
        // stops only at case 106, which tests for type 0, or at case 116, and it reads fields
        // cvd(137) to cvd(140).
        state = IntConstants.cvd(8);
        while (running)
        {
            // The key differs from the first loop's, so the case labels here line up with
            // different literal next states.
            state ^= IntConstants.cvd(120);
            switch (state)
            {
                case 103:
                    // Scales the last field read by dfj(6) before it is printed.
                    result = value * IntConstants.dfj(6);
                    state = 4;
                    break;
                case 104:
                    value = double.Parse(line.Substring(IntConstants.cvd(139), IntConstants.cvd(6)));
                    state = 27;
                    break;
                case 105:
                    writer.WriteLine(StringVault.GetString(9803), result.ToString());
                    state = 7;
                    break;
                case 106:
                    if (type == 0)
                    {
                        continuous = true;
                        running = false;
                    }
                    else
                    {
                        state = 31;
                    }
                    break;
                case 107:
                    writer.WriteLine(StringVault.GetString(9841), result.ToString());
                    state = 26;
                    break;
                case 108:
                    value = double.Parse(line.Substring(IntConstants.cvd(140), IntConstants.cvd(6)));
                    state = 12;
                    break;
                case 109:
                    value = double.Parse(line.Substring(IntConstants.cvd(137), IntConstants.cvd(6)));
                    state = 25;
                    break;
                case 110:
                    result = value;
                    state = 24;
                    break;
                case 111:
                    writer.WriteLine(StringVault.GetString(9879), result.ToString());
                    state = 1;
                    break;
                case 112:
                    result = value;
                    state = 2;
                    break;
                case 113:
                    value = double.Parse(line.Substring(IntConstants.cvd(138), IntConstants.cvd(6)));
                    state = 5;
                    break;
                case 114:
                    result = value;
                    state = 0;
                    break;
                case 115:
                    writer.WriteLine(StringVault.GetString(9915), result.ToString());
                    state = 3;
                    break;
                case 116:
                    continuous = false;
                    running = false;
                    break;
                default:
                    state = IntConstants.cvd(8);
                    break;
            }
        }

        // Same limit/excess shape as the first section, with measured taken from field cvd(141)
        // and printed with this section's labels.
        if (continuous)
        {
            measured = double.Parse(line.Substring(IntConstants.cvd(141), IntConstants.cvd(6)));
            value = double.Parse(line.Substring(IntConstants.cvd(136), IntConstants.cvd(6)));
            switch (code)
            {
                case 3:
                    limit = value;
                    writer.WriteLine(StringVault.GetString(9944), limit.ToString());
                    break;
                case 0:
                case 4:
                    limit = measured < value ? measured : value;
                    writer.WriteLine(StringVault.GetString(9944), limit.ToString());
                    break;
            }
            switch (code)
            {
                case 3:
                    result = measured < limit ? IntConstants.dfj(0) : measured - limit;
                    writer.WriteLine(StringVault.GetString(9979), result.ToString());
                    break;
                case 0:
                case 4:
                    result = measured < limit ? IntConstants.dfj(0) : measured - IntConstants.dfj(14);
                    writer.WriteLine(StringVault.GetString(9979), result.ToString());
                    break;
            }
        }
        else if ((int)type == IntConstants.cvd(4))
        {
            // Same offset-corrected formula as the first section, applied to field cvd(141).
            value = double.Parse(line.Substring(IntConstants.cvd(141), IntConstants.cvd(6)));
            measured = (value + IntConstants.dfj(15) + firstOffset + secondOffset) / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(9979), measured.ToString());
        }

        writer.WriteLine();

        // The third section uses seed cvd(2) and key cvd(113), and it stops only at case 128 for
        // type 0 or at case 131.
        continuous = false;
        running = true;
        state = IntConstants.cvd(2);
        while (running)
        {
            // Some next states here, such as 245, 246, 247 and cvd(525), lie outside the case
            // range. That works because they are XORed with the key on the next pass, and only the
            // outcome has to match a case.
            state ^= IntConstants.cvd(113);
            switch (state)
            {
                case 118:
                    value = double.Parse(line.Substring(IntConstants.cvd(142), IntConstants.cvd(6)));
                    state = 14;
                    break;
                case 119:
                    writer.WriteLine(StringVault.GetString(8472), result.ToString());
                    state = 9;
                    break;
                case 120:
                    result = value;
                    state = 1;
                    break;
                case 121:
                    value = double.Parse(line.Substring(IntConstants.cvd(145), IntConstants.cvd(6)));
                    state = 12;
                    break;
                case 122:
                    // Scales the last field read by dfj(6), like the matching steps in the earlier
                    // sections.
                    result = value * IntConstants.dfj(6);
                    state = IntConstants.cvd(525);
                    break;
                case 123:
                    writer.WriteLine(StringVault.GetString(8506), result.ToString());
                    state = 11;
                    break;
                case 124:
                    result = value;
                    state = 13;
                    break;
                case 125:
                    value = double.Parse(line.Substring(IntConstants.cvd(144), IntConstants.cvd(6)));
                    state = 247;
                    break;
                case 126:
                    writer.WriteLine(StringVault.GetString(8535), result.ToString());
                    state = 15;
                    break;
                case 127:
                    value = double.Parse(line.Substring(IntConstants.cvd(143), IntConstants.cvd(6)));
                    state = 10;
                    break;
                case 128:
                    if (type == 0)
                    {
                        continuous = true;
                        running = false;
                    }
                    else
                    {
                        state = 245;
                    }
                    break;
                case 129:
                    result = value;
                    state = 8;
                    break;
                case 130:
                    writer.WriteLine(StringVault.GetString(8569), result.ToString());
                    state = 246;
                    break;
                case 131:
                    continuous = false;
                    running = false;
                    break;
                default:
                    state = IntConstants.cvd(2);
                    break;
            }
        }

        // Same limit/excess pair as the earlier sections, with measured taken from field cvd(146).
        if (continuous)
        {
            measured = double.Parse(line.Substring(IntConstants.cvd(146), IntConstants.cvd(6)));
            value = double.Parse(line.Substring(IntConstants.cvd(136), IntConstants.cvd(6)));
            switch (code)
            {
                case 3:
                    limit = value;
                    writer.WriteLine(StringVault.GetString(8601), limit.ToString());
                    break;
                case 0:
                case 4:
                    limit = measured < value ? measured : value;
                    writer.WriteLine(StringVault.GetString(8601), limit.ToString());
                    break;
            }
            switch (code)
            {
                case 3:
                    result = measured < limit ? IntConstants.dfj(0) : measured - limit;
                    writer.WriteLine(StringVault.GetString(8628), result.ToString());
                    break;
                case 0:
                case 4:
                    result = measured < limit ? IntConstants.dfj(0) : measured - IntConstants.dfj(14);
                    writer.WriteLine(StringVault.GetString(8628), result.ToString());
                    break;
            }
        }
        else if ((int)type == IntConstants.cvd(4))
        {
            // Offset-corrected figure for type cvd(4), using field cvd(146).
            value = double.Parse(line.Substring(IntConstants.cvd(146), IntConstants.cvd(6)));
            measured = (value + IntConstants.dfj(15) + firstOffset + secondOffset) / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(8628), measured.ToString());
        }

        writer.WriteLine();
        // These four fields print for every type and code with no branching. Only the last is
        // scaled, by dfj(6).
        value = double.Parse(line.Substring(IntConstants.cvd(147), IntConstants.cvd(6)));
        result = value;
        writer.WriteLine(StringVault.GetString(8657), result.ToString());
        value = double.Parse(line.Substring(IntConstants.cvd(148), IntConstants.cvd(6)));
        result = value;
        writer.WriteLine(StringVault.GetString(8692), result.ToString());
        value = double.Parse(line.Substring(IntConstants.cvd(149), IntConstants.cvd(6)));
        result = value;
        writer.WriteLine(StringVault.GetString(8210), result.ToString());
        value = double.Parse(line.Substring(IntConstants.cvd(150), IntConstants.cvd(6)));
        result = value * IntConstants.dfj(6);
        writer.WriteLine(StringVault.GetString(8249), result.ToString());

        // This block tests type == 0 directly instead of using a loop flag, so for type 0 it
        // always runs. measured comes from field cvd(151).
        if (type == 0)
        {
            measured = double.Parse(line.Substring(IntConstants.cvd(151), IntConstants.cvd(6)));
            value = double.Parse(line.Substring(IntConstants.cvd(136), IntConstants.cvd(6)));
            switch (code)
            {
                case 3:
                    limit = value;
                    writer.WriteLine(StringVault.GetString(8282), limit.ToString());
                    break;
                case 0:
                case 4:
                    limit = measured < value ? measured : value;
                    writer.WriteLine(StringVault.GetString(8282), limit.ToString());
                    break;
            }
            switch (code)
            {
                case 3:
                    result = measured < limit ? IntConstants.dfj(0) : measured - limit;
                    writer.WriteLine(StringVault.GetString(8314), result.ToString());
                    break;
                case 0:
                case 4:
                    result = measured < limit ? IntConstants.dfj(0) : measured - IntConstants.dfj(14);
                    writer.WriteLine(StringVault.GetString(8314), result.ToString());
                    break;
            }
        }
        else if ((int)type == IntConstants.cvd(4))
        {
            // For type cvd(4), applies the same offset-corrected formula to field cvd(151).
            value = double.Parse(line.Substring(IntConstants.cvd(151), IntConstants.cvd(6)));
            measured = (value + IntConstants.dfj(15) + firstOffset + secondOffset) / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(8314), measured.ToString());
        }

        writer.WriteLine();
        // A second fixed block of four fields, cvd(152) to cvd(155), following the same pattern as
        // the block above.
        value = double.Parse(line.Substring(IntConstants.cvd(152), IntConstants.cvd(6)));
        result = value;
        writer.WriteLine(StringVault.GetString(8344), result.ToString());
        value = double.Parse(line.Substring(IntConstants.cvd(153), IntConstants.cvd(6)));
        result = value;
        writer.WriteLine(StringVault.GetString(8382), result.ToString());
        value = double.Parse(line.Substring(IntConstants.cvd(154), IntConstants.cvd(6)));
        result = value;
        writer.WriteLine(StringVault.GetString(8415), result.ToString());
        value = double.Parse(line.Substring(IntConstants.cvd(155), IntConstants.cvd(6)));
        result = value * IntConstants.dfj(6);
        writer.WriteLine(StringVault.GetString(8965), result.ToString());

        // Same type-0 limit/excess pair, with measured taken from field cvd(156).
        if (type == 0)
        {
            measured = double.Parse(line.Substring(IntConstants.cvd(156), IntConstants.cvd(6)));
            value = double.Parse(line.Substring(IntConstants.cvd(136), IntConstants.cvd(6)));
            switch (code)
            {
                case 3:
                    limit = value;
                    writer.WriteLine(StringVault.GetString(9001), limit.ToString());
                    break;
                case 0:
                case 4:
                    limit = measured < value ? measured : value;
                    writer.WriteLine(StringVault.GetString(9001), limit.ToString());
                    break;
            }
            switch (code)
            {
                case 3:
                    result = measured < limit ? IntConstants.dfj(0) : measured - limit;
                    writer.WriteLine(StringVault.GetString(9032), result.ToString());
                    break;
                case 0:
                case 4:
                    result = measured < limit ? IntConstants.dfj(0) : measured - IntConstants.dfj(14);
                    writer.WriteLine(StringVault.GetString(9032), result.ToString());
                    break;
            }
        }
        else if ((int)type == IntConstants.cvd(4))
        {
            // Offset-corrected figure for type cvd(4), using field cvd(156).
            value = double.Parse(line.Substring(IntConstants.cvd(156), IntConstants.cvd(6)));
            measured = (value + IntConstants.dfj(15) + firstOffset + secondOffset) / IntConstants.dfj(12);
            writer.WriteLine(StringVault.GetString(9032), measured.ToString());
        }

        // The writer buffers its text and is never disposed, so without this Flush the report
        // could stay in the buffer and never reach output.
        writer.Flush();
        // Setting Position requires a seekable output stream. The caller receives the stream at
        // this position.
        output.Position = IntConstants.cvd(2);
    }

    /// <summary>
    /// A keyed loop sets up the reader, the text and the writer, prints caption, name and pump, and
    /// parses equipment and pressure. Three flag-mapped enum lines follow, then a second loop that
    /// fills result and limited or sets fromMeasurement. Next come linear pressure formulas capped
    /// at fixed values and fields scaled by dfj(22). For equipment cvd(5) only, a third loop prints
    /// three more scaled fields.
    /// </summary>
    public static void WriteExtendedReport(string name, string caption, Stream input, Stream output)
    {
        // line and writer are assigned inside the first loop. Any case that reads a field or
        // writes output needs their assigning cases to run earlier in the chain, otherwise it
        // throws NullReferenceException.
        string line = null;
        StreamWriter writer = null;
        int equipment = 0;
        double pressure = 0;
        double value = 0;
        double limited = 0;

        StreamReader reader = new StreamReader(input);

        bool running = true;
        // The seed comes from ZALVOTRA.Identity.ComputeCode(95), and the default case restores it
        // when an XOR outcome matches no case.
        int state = ZALVOTRA.Identity.ComputeCode(95);
        while (running)
        {
            // After the XOR, the switch adds 140 to the state, so case k matches a state of k -
            // 140. The negative literals assigned below are pre-XOR states for the next pass.
            state ^= IntConstants.cvd(578);
            switch (state + 140)
            {
                case 0:
                    // equipment decides the pump line, whether the second loop stops through
                    // fromMeasurement, and whether the final section runs.
                    equipment = int.Parse(line.Substring(IntConstants.cvd(134), IntConstants.cvd(6)));
                    state = -12;
                    break;
                case 1:
                    reader.BaseStream.Seek(IntConstants.cvd(2), (SeekOrigin)IntConstants.cvd(2));
                    state = -10;
                    break;
                case 2:
                    writer = new StreamWriter(output);
                    state = -14;
                    break;
                case 3:
                    writer.WriteLine(StringVault.GetString(9065), caption);
                    state = -11;
                    break;
                case 4:
                    // The input is read after a different prefix from the injector report's, so
                    // field offsets here are counted from this prefix.
                    line = StringVault.GetString(9083) + reader.ReadToEnd();
                    state = -8;
                    break;
                case 5:
                    Conversions.PumpEquipment pump;
                    // Equipment values 0 to 4 each map to a PumpEquipment value from cvd, print it
                    // and end the loop. Any other value moves the chain to state -13 and keeps
                    // looping, and case 9 ends the loop without printing a pump line.
                    switch (equipment)
                    {
                        case 0:
                            pump = (Conversions.PumpEquipment)IntConstants.cvd(2);
                            writer.WriteLine(StringVault.GetString(9099), pump.ToString());
                            running = false;
                            break;
                        case 1:
                            pump = (Conversions.PumpEquipment)IntConstants.cvd(4);
                            writer.WriteLine(StringVault.GetString(9099), pump.ToString());
                            running = false;
                            break;
                        case 2:
                            pump = (Conversions.PumpEquipment)IntConstants.cvd(1);
                            writer.WriteLine(StringVault.GetString(9099), pump.ToString());
                            running = false;
                            break;
                        case 3:
                            pump = (Conversions.PumpEquipment)IntConstants.cvd(5);
                            writer.WriteLine(StringVault.GetString(9099), pump.ToString());
                            running = false;
                            break;
                        case 4:
                            pump = (Conversions.PumpEquipment)IntConstants.cvd(6);
                            writer.WriteLine(StringVault.GetString(9099), pump.ToString());
                            running = false;
                            break;
                        default:
                            state = -13;
                            break;
                    }
                    break;
                case 6:
                    // pressure feeds the linear formulas printed after the second loop and, for
                    // equipment cvd(5), in the final block.
                    pressure = double.Parse(line.Substring(IntConstants.cvd(157), IntConstants.cvd(6)));
                    state = -7;
                    break;
                case 7:
                    writer.WriteLine(StringVault.GetString(9085), name);
                    state = -9;
                    break;
                case 8:
                    writer.BaseStream.Seek(IntConstants.cvd(2), (SeekOrigin)IntConstants.cvd(2));
                    // The next state comes from ContextCodes.ctx(124) rather than a literal, and
                    // the XOR with the key decides which case runs next.
                    state = ContextCodes.ctx(124);
                    break;
                case 9:
                    running = false;
                    break;
                default:
                    state = ZALVOTRA.Identity.ComputeCode(95);
                    break;
            }
        }

        // PressureControl prints only when the flag is 0 or cvd(4). Any other value prints
        // nothing, and control is read only inside the branches that assign it.
        int flag = int.Parse(line.Substring(IntConstants.cvd(50), IntConstants.cvd(4)));
        Conversions.PressureControl control;
        if (flag == 0)
        {
            control = (Conversions.PressureControl)IntConstants.cvd(2);
            writer.WriteLine(StringVault.GetString(9116), control.ToString());
        }
        else if (flag == IntConstants.cvd(4))
        {
            control = (Conversions.PressureControl)IntConstants.cvd(4);
            writer.WriteLine(StringVault.GetString(9116), control.ToString());
        }

        // Same two-way mapping for the regulator flag, read from a four-character field at
        // cvd(104).
        flag = int.Parse(line.Substring(IntConstants.cvd(104), IntConstants.cvd(4)));
        Conversions.RegulatorType regulator;
        if (flag == 0)
        {
            regulator = (Conversions.RegulatorType)IntConstants.cvd(2);
            writer.WriteLine(StringVault.GetString(9139), regulator.ToString());
        }
        else if (flag == IntConstants.cvd(4))
        {
            regulator = (Conversions.RegulatorType)IntConstants.cvd(4);
            writer.WriteLine(StringVault.GetString(9139), regulator.ToString());
        }

        // The direction flag is a six-character field. It prints only for 0 or cvd(4).
        flag = int.Parse(line.Substring(IntConstants.cvd(136), IntConstants.cvd(6)));
        Conversions.PumpDirection direction;
        if (flag == 0)
        {
            direction = (Conversions.PumpDirection)IntConstants.cvd(2);
            writer.WriteLine(StringVault.GetString(9156), direction.ToString());
        }
        else if (flag == IntConstants.cvd(4))
        {
            direction = (Conversions.PumpDirection)IntConstants.cvd(4);
            writer.WriteLine(StringVault.GetString(9156), direction.ToString());
        }

        // result is seeded before the loop, so a print case that runs before any read case shows
        // this field.
        double result = double.Parse(line.Substring(IntConstants.cvd(158), IntConstants.cvd(6)));

        // fromMeasurement becomes true only when equipment differs from cvd(5), in case -135. The
        // loop then stops with limited still unset by the loop.
        bool fromMeasurement = false;
        running = true;
        // The seed comes from ContextCodes.ctx(123). Each pass XORs it with cvd(1151), and the
        // default case restores the seed.
        state = ContextCodes.ctx(123);
        while (running)
        {
            state ^= IntConstants.cvd(1151);
            switch (state)
            {
                case -144:
                    writer.WriteLine(StringVault.GetString(9177), pressure.ToString());
                    state = -5;
                    break;
                case -143:
                    writer.WriteLine(StringVault.GetString(9208), result.ToString());
                    state = -9;
                    break;
                case -142:
                    result = double.Parse(line.Substring(IntConstants.cvd(144), IntConstants.cvd(6)));
                    state = -16;
                    break;
                case -141:
                    result = double.Parse(line.Substring(IntConstants.cvd(137), IntConstants.cvd(6)));
                    state = -10;
                    break;
                case -140:
                    writer.WriteLine(StringVault.GetString(8732), result.ToString());
                    state = -243;
                    break;
                case -139:
                    result = double.Parse(line.Substring(IntConstants.cvd(160), IntConstants.cvd(6)));
                    state = -14;
                    break;
                case -138:
                    result = double.Parse(line.Substring(IntConstants.cvd(159), IntConstants.cvd(6)));
                    state = -7;
                    break;
                case -137:
                    // Caps result at dfj(18) and stops the loop. Otherwise the chain continues,
                    // and case -126 can later copy result into limited unchanged, so the stopping
                    // cases leave limited no greater than dfj(18) only when they take this path.
                    if (result > IntConstants.dfj(18))
                    {
                        limited = IntConstants.dfj(18);
                        running = false;
                    }
                    else
                    {
                        state = -241;
                    }
                    break;
                case -136:
                    writer.WriteLine(StringVault.GetString(8755), result.ToString());
                    state = -3;
                    break;
                case -135:
                    if (equipment != IntConstants.cvd(5))
                    {
                        fromMeasurement = true;
                        running = false;
                    }
                    else
                    {
                        state = -15;
                    }
                    break;
                case -134:
                    writer.WriteLine();
                    state = -2;
                    break;
                case -133:
                    writer.WriteLine(StringVault.GetString(8779), result.ToString());
                    state = -13;
                    break;
                case -132:
                    // The same linear formula in pressure is printed again in the final block for
                    // equipment cvd(5).
                    result = IntConstants.dfj(16) + IntConstants.dfj(17) * pressure;
                    state = ContextCodes.ctx(124);
                    break;
                case -131:
                    writer.WriteLine(StringVault.GetString(8819), result.ToString());
                    state = -12;
                    break;
                case -130:
                    writer.WriteLine();
                    state = -1;
                    break;
                case -129:
                    writer.WriteLine(StringVault.GetString(8863), result.ToString());
                    state = -244;
                    break;
                case -128:
                    writer.WriteLine();
                    state = -8;
                    break;
                case -127:
                    result = double.Parse(line.Substring(IntConstants.cvd(131), IntConstants.cvd(6)));
                    state = -4;
                    break;
                case -126:
                    limited = result;
                    running = false;
                    break;
                default:
                    state = ContextCodes.ctx(123);
                    break;
            }
        }

        // After a capping stop, this branch prints the result left by the loop. It then computes
        // dfj(19) + dfj(20) * pressure, prints the uncapped figure and keeps the figure capped at
        // dfj(21) in value.
        if (!fromMeasurement)
        {
            value = limited;
            writer.WriteLine(StringVault.GetString(8897), result.ToString());
            result = IntConstants.dfj(19) + IntConstants.dfj(20) * pressure;
            value = result > IntConstants.dfj(21) ? IntConstants.dfj(21) : result;
            writer.WriteLine(StringVault.GetString(8936), result.ToString());
        }
        else
        {
            // When the loop stopped for an equipment other than cvd(5), the same formula is
            // applied to field cvd(141) instead of pressure.
            result = IntConstants.dfj(19) + IntConstants.dfj(20) * double.Parse(line.Substring(IntConstants.cvd(141), IntConstants.cvd(6)));
            value = result > IntConstants.dfj(21) ? IntConstants.dfj(21) : result;
            writer.WriteLine(StringVault.GetString(8936), result.ToString());
        }

        // Several fields below, here and at cvd(145), cvd(162), cvd(133) and cvd(139), are divided
        // by the same dfj(22) before printing.
        result = double.Parse(line.Substring(IntConstants.cvd(146), IntConstants.cvd(6))) / IntConstants.dfj(22);
        writer.WriteLine(StringVault.GetString(11543), result.ToString());
        writer.WriteLine();

        result = double.Parse(line.Substring(IntConstants.cvd(161), IntConstants.cvd(6)));
        // Only an exact double match with dfj(2) swaps in dfj(23), and the printed line still
        // shows the raw field.
        value = result == IntConstants.dfj(2) ? IntConstants.dfj(23) : result;
        writer.WriteLine(StringVault.GetString(11590), result.ToString());
        // For equipment cvd(5), both pressure formulas print, capped in value at dfj(18) and
        // dfj(21). For other equipment, only the second formula prints, applied to field cvd(140).
        if (equipment == IntConstants.cvd(5))
        {
            result = IntConstants.dfj(16) + IntConstants.dfj(17) * pressure;
            value = result > IntConstants.dfj(18) ? IntConstants.dfj(18) : result;
            writer.WriteLine(StringVault.GetString(11634), result.ToString());
            result = IntConstants.dfj(19) + IntConstants.dfj(20) * pressure;
            value = result > IntConstants.dfj(21) ? IntConstants.dfj(21) : result;
            writer.WriteLine(StringVault.GetString(11677), result.ToString());
        }
        else
        {
            result = IntConstants.dfj(19) + IntConstants.dfj(20) * double.Parse(line.Substring(IntConstants.cvd(140), IntConstants.cvd(6)));
            value = result > IntConstants.dfj(21) ? IntConstants.dfj(21) : result;
            writer.WriteLine(StringVault.GetString(11677), result.ToString());
        }

        result = double.Parse(line.Substring(IntConstants.cvd(145), IntConstants.cvd(6))) / IntConstants.dfj(22);
        writer.WriteLine(StringVault.GetString(11720), result.ToString());

        // Runs only for equipment cvd(5). This loop prints value rather than result, and each read
        // divides its field by dfj(22).
        if (equipment == IntConstants.cvd(5))
        {
            writer.WriteLine();

            running = true;
            // The seed is cvd(4) and the key cvd(171). The loop stops only at case 149, and the
            // default case restores the seed.
            state = IntConstants.cvd(4);
            while (running)
            {
                state ^= IntConstants.cvd(171);
                switch (state)
                {
                    case 144:
                        writer.WriteLine(StringVault.GetString(11771), value.ToString());
                        state = 7;
                        break;
                    case 145:
                        // Each read case stores its scaled field in value for the print case that
                        // follows it in the chain.
                        value = double.Parse(line.Substring(IntConstants.cvd(162), IntConstants.cvd(6))) / IntConstants.dfj(22);
                        state = IntConstants.cvd(8);
                        break;
                    case 146:
                        value = double.Parse(line.Substring(IntConstants.cvd(133), IntConstants.cvd(6))) / IntConstants.dfj(22);
                        state = 3;
                        break;
                    case 147:
                        writer.WriteLine(StringVault.GetString(11287), value.ToString());
                        state = 2;
                        break;
                    case 148:
                        value = double.Parse(line.Substring(IntConstants.cvd(139), IntConstants.cvd(6))) / IntConstants.dfj(22);
                        state = 0;
                        break;
                    case 149:
                        writer.WriteLine(StringVault.GetString(11315), value.ToString());
                        running = false;
                        break;
                    default:
                        state = IntConstants.cvd(4);
                        break;
                }
            }
        }

        // Flushes the undisposed writer so the report reaches output, then sets Position, which
        // requires a seekable stream.
        writer.Flush();
        output.Position = IntConstants.cvd(2);
    }
}
