// Stand-in for the carrier's KJX tool, which cannot be had on this machine.
// java -jar kjxtool.jar [-crc] <jad> <jar> <kjx> writes <kjx>: a header line "KJX", a line
// "<name> <size>" for the JAD and one for the jar, then the JAD's bytes, then the jar's bytes;
// with -crc, the CRC-32 of all of that follows as 4 bytes, big-endian.
import java.io.ByteArrayOutputStream;
import java.io.DataOutputStream;
import java.io.File;
import java.io.IOException;
import java.nio.file.Files;
import java.util.zip.CRC32;

public class KJXTool {
    public static void main(String[] args) throws IOException {
        boolean isCRC = args.length > 0 && args[0].equals("-crc");
        int first = isCRC ? 1 : 0;
        if (args.length - first != 3) {
            System.err.println("usage: java -jar kjxtool.jar [-crc] <jad> <jar> <kjx>");
            System.exit(1);
        }
        File jad = new File(args[first]);
        File jar = new File(args[first + 1]);
        ByteArrayOutputStream kjx = new ByteArrayOutputStream();
        String header = "KJX\n" + jad.getName() + " " + jad.length() + "\n" + jar.getName() + " " + jar.length() + "\n";
        kjx.write(header.getBytes("UTF-8"));
        kjx.write(Files.readAllBytes(jad.toPath()));
        kjx.write(Files.readAllBytes(jar.toPath()));
        if (isCRC) {
            CRC32 crc = new CRC32();
            crc.update(kjx.toByteArray());
            new DataOutputStream(kjx).writeInt((int) crc.getValue());
        }
        Files.write(new File(args[first + 2]).toPath(), kjx.toByteArray());
        System.out.println(args[first + 2] + ": " + kjx.size() + " bytes");
    }
}
