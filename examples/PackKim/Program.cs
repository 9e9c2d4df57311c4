// Example of a ZenneTra caller: converts a KIM XML with its pdf and wav files into an eKim, packs it
// with EKimAES against a CSV binding file, reads the package back and prints what it got.
// Usage: PackKim.exe <folder with the KIM XML, its files and bindings/> <region>
using System;
using System.IO;
using System.Linq;
using ZenneTra;
using ZenneTra.Aes;
using ZenneTra.Csv;
using ZenneTra.Kim;
using ZenneTra.eKim;

static class Program
{
    static int Main(string[] args)
    {
        string folder = Path.GetFullPath(args.Length > 0 ? args[0] : "sample");
        int region = args.Length > 1 ? int.Parse(args[1]) : 77;

        var ekim = new EKim();
        foreach (var xml in Directory.GetFiles(folder, "*.xml"))
        {
            var kim = new Kim();
            var variant = new ZenneTra.eKim.Variant();
            var errors = kim.Load(xml).Concat(kim.CheckKimFiles()).Concat(KimToEKim.convertToEKim(kim, ref variant, folder)).ToList();
            if (Report(errors)) return 1;
            ekim.Variant.Add(variant);
        }
        Console.WriteLine($"eKim variants: {ekim}");

        var bindings = new CsvList();
        if (Report(bindings.Load(Path.Combine(folder, "bindings")))) return 1;
        var packed = new EKimAES();
        if (Report(packed.Encript(ekim, bindings, region, "Информатика"))) return 1;
        string package = Path.Combine(Path.GetTempPath(), "example.aes");
        if (Report(packed.Save(package))) return 1;
        Console.WriteLine($"Packed for region {region} into {package}: KIM {string.Join(", ", packed.kimAes.KimToVariant.Select(k => $"{k.KimNo} (variant {k.VariantCode})"))}");

        var loaded = new EKimAES(packed.privateKey);
        var back = new EKim();
        if (Report(loaded.Load(package)) || Report(loaded.Decrypt(ref back))) return 1;
        foreach (var variant in back.Variant)
            Console.WriteLine($"Read back: subject {variant.SubjectCode}, variant {variant.VariantCode}, exam {variant.ExamDate:yyyy.MM.dd}, " +
                              $"pdf {variant.PdfFile.Length} bytes, {variant.Tasks.Count} tasks, " +
                              $"{variant.Tasks.Sum(t => t.Preparations.Sum(p => 1 + p.Answers.Count))} audio files");
        return 0;
    }

    private static bool Report(System.Collections.Generic.List<string> errors)
    {
        errors.ForEach(e => Console.Error.WriteLine(e));
        return errors.Count > 0;
    }
}
