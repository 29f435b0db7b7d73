/*
 * Stand-in for the commercial VeryPDF SDK DLLs that 001_VeryPDFWrapper/src/Program.cs calls:
 *   ps2pdfsdk.dll    int          VeryPDF_PSToPDF(const char *cmdline)
 *   pcltoolsdk.dll   unsigned int VeryPDFPCLConverter(const char *cmdline)
 * Both live in this one library (libverypdf.so, mapped by dllmap in VeryPDFWrapper.exe.config).
 *
 * Command line (ANSI, as the wrapper passes it): [options] "input" "output"
 *   Tokens are separated by blanks; double quotes group a token (paths with blanks). Backslashes are
 *   plain characters. Unquoted tokens starting with '-' are options; exactly two other tokens must
 *   follow: the input file and the output PDF.
 *   Options are accepted and ignored.
 * PS is converted by Debian's Ghostscript (gs from PATH, pdfwrite device, -dSAFER).
 * PCL gets a plain stand-in: a PDF holding the job's printable text in Helvetica, one page per form
 * feed (PCL control sequences, PJL lines and HP-GL/2 blocks are skipped; PCL XL is not read).
 *
 * Return values (the wrapper's exit code; 0 means success, as ServiceHelper and Processor treat exit codes):
 *   0 success, 1 bad command line, 2 input file not readable, 3 conversion failed,
 *   4 output file not writable.
 */

#include <fcntl.h>
#include <spawn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

enum { OK = 0, ERR_CMDLINE = 1, ERR_INPUT = 2, ERR_CONVERT = 3, ERR_OUTPUT = 4 };

typedef struct
{
    char *input;
    char *output;
} Args;

/* ---- command line ---- */

static void free_args(Args *a)
{
    free(a->input);
    free(a->output);
}

static int parse_args(const char *cmd, Args *a)
{
    const char *p = cmd;
    int count = 0;
    memset(a, 0, sizeof *a);
    if (!cmd)
        return 0;
    for (;;)
    {
        while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n')
            p++;
        if (!*p)
            break;
        size_t cap = strlen(p) + 1, n = 0;
        char *tok = malloc(cap);
        int quoted = 0, any_quote = 0;
        if (!tok)
            return 0;
        while (*p && (quoted || (*p != ' ' && *p != '\t' && *p != '\r' && *p != '\n')))
        {
            if (*p == '"')
            {
                quoted = !quoted;
                any_quote = 1;
            }
            else
                tok[n++] = *p;
            p++;
        }
        tok[n] = 0;
        if (!any_quote && tok[0] == '-')
        {
            free(tok);
            continue;
        }
        if (count == 0)
            a->input = tok;
        else if (count == 1)
            a->output = tok;
        else
            free(tok);
        count++;
    }
    return count == 2 && a->input[0] && a->output[0];
}

static int check_files(const Args *a)
{
    if (access(a->input, R_OK) != 0)
        return ERR_INPUT;
    int fd = open(a->output, O_WRONLY | O_CREAT, 0666);
    if (fd < 0)
        return ERR_OUTPUT;
    close(fd);
    return OK;
}

/* ---- PostScript through Ghostscript ---- */

int VeryPDF_PSToPDF(const char *cmdline)
{
    Args a;
    if (!parse_args(cmdline, &a))
    {
        free_args(&a);
        return ERR_CMDLINE;
    }
    int existed = access(a.output, F_OK) == 0;
    int rc = check_files(&a);
    if (rc != OK)
    {
        free_args(&a);
        return rc;
    }

    /* Ghostscript reads '%' in the output name as a page number format: double it. */
    size_t n = strlen(a.output);
    char *outarg = malloc(2 * n + 20);
    if (!outarg)
    {
        free_args(&a);
        return ERR_CONVERT;
    }
    char *q = stpcpy(outarg, "-sOutputFile=");
    for (size_t i = 0; i < n; i++)
    {
        if (a.output[i] == '%')
            *q++ = '%';
        *q++ = a.output[i];
    }
    *q = 0;

    char *argv[] = { "gs", "-q", "-dSAFER", "-dBATCH", "-dNOPAUSE", "-sDEVICE=pdfwrite", outarg, "-f", a.input, NULL };
    posix_spawn_file_actions_t actions;
    posix_spawn_file_actions_init(&actions);
    posix_spawn_file_actions_addopen(&actions, 0, "/dev/null", O_RDONLY, 0);
    posix_spawn_file_actions_adddup2(&actions, 2, 1);   /* gs messages go to stderr */
    pid_t pid;
    int status = 0;
    rc = ERR_CONVERT;
    if (posix_spawnp(&pid, "gs", &actions, NULL, argv, environ) == 0)
    {
        while (waitpid(pid, &status, 0) < 0)
            ;
        struct stat st;
        if (WIFEXITED(status) && WEXITSTATUS(status) == 0 && stat(a.output, &st) == 0 && st.st_size > 0)
            rc = OK;
    }
    if (rc != OK && !existed)
        unlink(a.output);
    posix_spawn_file_actions_destroy(&actions);
    free(outarg);
    free_args(&a);
    return rc;
}

/* ---- PCL: printable text into a hand-written PDF ---- */

typedef struct
{
    char *p;
    size_t n, cap;
} Buf;

static void put(Buf *b, const char *s, size_t n)
{
    if (b->n + n + 1 > b->cap)
    {
        size_t cap = b->cap ? b->cap : 4096;
        while (b->n + n + 1 > cap)
            cap *= 2;
        char *p = realloc(b->p, cap);
        if (!p)
            abort();
        b->p = p;
        b->cap = cap;
    }
    memcpy(b->p + b->n, s, n);
    b->n += n;
    b->p[b->n] = 0;
}

static void puts_(Buf *b, const char *s)
{
    put(b, s, strlen(s));
}

/* The text: pages separated by '\f', lines by '\n'. */
typedef struct
{
    Buf text;
    int line_has_text;
    int page_has_text;
} Job;

static void job_char(Job *j, char c)
{
    put(&j->text, &c, 1);
    j->line_has_text = 1;
    j->page_has_text = 1;
}

static void job_newline(Job *j)
{
    put(&j->text, "\n", 1);
    j->line_has_text = 0;
}

static void job_page(Job *j)
{
    put(&j->text, "\f", 1);
    j->line_has_text = 0;
    j->page_has_text = 0;
}

static void read_pcl(const unsigned char *s, size_t n, Job *j)
{
    size_t i = 0;
    int line_start = 1;
    while (i < n)
    {
        unsigned char c = s[i];
        if (c == 0x1B)
        {
            i++;
            if (i >= n)
                break;
            c = s[i];
            if (c >= 33 && c <= 47)
            {
                /* Parameterized: ESC p [g] (value param)* */
                unsigned char pc = c, gc = 0;
                i++;
                if (i < n && s[i] >= 96 && s[i] <= 126)
                    gc = s[i++];
                for (;;)
                {
                    char value[32];
                    size_t vn = 0;
                    while (i < n && (s[i] == '+' || s[i] == '-' || s[i] == '.' || (s[i] >= '0' && s[i] <= '9')))
                    {
                        if (vn < sizeof value - 1)
                            value[vn++] = (char)s[i];
                        i++;
                    }
                    value[vn] = 0;
                    if (i >= n)
                        break;
                    unsigned char term = s[i++];
                    unsigned char up = (term >= 96 && term <= 126) ? (unsigned char)(term - 32) : term;
                    long v = strtol(value, NULL, 10);
                    if (pc == '%' && up == 'B')
                    {
                        /* HP-GL/2 block: skip to ESC % ... A */
                        while (i + 1 < n && !(s[i] == 0x1B && s[i + 1] == '%'))
                            i++;
                    }
                    else if (pc == '%' && up == 'X')
                        line_start = 1;   /* UEL: PJL lines may follow */
                    else if (up == 'W' && v > 0)
                        i += (size_t)v < n - i ? (size_t)v : n - i;   /* binary data block */
                    else if (pc == '&' && gc == 'p' && up == 'X' && v > 0)
                    {
                        /* transparent print data: printable bytes are text */
                        for (long k = 0; k < v && i < n; k++, i++)
                            if (s[i] >= 32 && s[i] != 127)
                                job_char(j, (char)s[i]);
                    }
                    else if (pc == '&' && gc == 'l' && up == 'H' && vn > 0 && v == 0)
                        job_page(j);   /* eject page */
                    else if (((pc == '*' && gc == 'p' && up == 'Y') || (pc == '&' && gc == 'a' && (up == 'R' || up == 'V'))) && j->line_has_text)
                        job_newline(j);   /* vertical cursor move */
                    else if (((pc == '*' && gc == 'p' && up == 'X') || (pc == '&' && gc == 'a' && (up == 'C' || up == 'H'))) && j->line_has_text)
                        job_char(j, ' ');   /* horizontal cursor move */
                    if (term >= 64 && term <= 94)
                        break;   /* upper case ends the sequence */
                    if (!(term >= 96 && term <= 126))
                        break;
                }
            }
            else
            {
                if (c == 'E' && j->page_has_text)
                    job_page(j);   /* printer reset ejects a started page */
                i++;
            }
            continue;
        }
        if (line_start && n - i >= 4 && memcmp(s + i, "@PJL", 4) == 0)
        {
            while (i < n && s[i] != '\n')
                i++;
            i++;
            continue;
        }
        if (line_start && n - i >= 12 && memcmp(s + i, ") HP-PCL XL;", 12) == 0)
            break;   /* PCL XL stream: binary, not read by the stand-in */
        line_start = 0;
        i++;
        if (c == '\n')
        {
            job_newline(j);
            line_start = 1;
        }
        else if (c == '\f')
            job_page(j);
        else if (c == '\t')
        {
            for (int k = 0; k < 4; k++)
                job_char(j, ' ');
        }
        else if (c >= 32 && c != 127)
            job_char(j, (char)c);
    }
}

static int write_pdf(const char *path, const Buf *text)
{
    double width = 595, height = 842;
    const double margin = 36, size = 10, leading = 12;
    int max_lines = (int)((height - 2 * margin) / leading);

    /* Split into pages: '\f' ends a page; long pages flow onto further pages. A final form feed
       does not add an empty page. */
    Buf pdf = { 0 };
    Buf *contents = NULL;
    int pages = 0;
    size_t pos = 0;
    const char *t = text->p ? text->p : "";
    size_t tn = text->n;
    if (tn > 0 && t[tn - 1] == '\f')
        tn--;
    for (;;)
    {
        size_t end = pos;
        while (end < tn && t[end] != '\f')
            end++;
        Buf *c = NULL;
        int line = 0;
        size_t lp = pos;
        do
        {
            if (!c || line == max_lines)
            {
                contents = realloc(contents, (size_t)(pages + 1) * sizeof(Buf));
                if (!contents)
                    abort();
                c = &contents[pages++];
                memset(c, 0, sizeof *c);
                char head[128];
                snprintf(head, sizeof head, "BT /F1 %.0f Tf %.0f TL %.0f %.0f Td\n", size, leading, margin, height - margin - size);
                puts_(c, head);
                line = 0;
            }
            if (lp >= end)
                break;   /* an empty form-feed page */
            size_t le = lp;
            while (le < end && t[le] != '\n')
                le++;
            if (line > 0)
                puts_(c, "T*\n");
            put(c, "(", 1);
            for (size_t k = lp; k < le; k++)
            {
                unsigned char ch = (unsigned char)t[k];
                if (ch == '(' || ch == ')' || ch == '\\')
                {
                    char e[2] = { '\\', (char)ch };
                    put(c, e, 2);
                }
                else if (ch >= 128)
                {
                    char e[8];
                    snprintf(e, sizeof e, "\\%03o", ch);
                    puts_(c, e);
                }
                else
                    put(c, (const char *)&ch, 1);
            }
            puts_(c, ") Tj\n");
            line++;
            lp = le + 1;
        } while (lp < end);
        if (end >= tn)
            break;
        pos = end + 1;
    }
    for (int p = 0; p < pages; p++)
        puts_(&contents[p], "ET\n");

    /* Objects: 1 catalog, 2 page tree, 3 font, then per page: page, content stream. */
    int objects = 3 + 2 * pages;
    size_t *offsets = calloc((size_t)objects + 1, sizeof(size_t));
    char tmp[256];
    if (!offsets)
        abort();
    puts_(&pdf, "%PDF-1.4\n%\xE2\xE3\xCF\xD3\n");
    offsets[1] = pdf.n;
    puts_(&pdf, "1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
    offsets[2] = pdf.n;
    puts_(&pdf, "2 0 obj\n<< /Type /Pages /Kids [");
    for (int p = 0; p < pages; p++)
    {
        snprintf(tmp, sizeof tmp, "%s%d 0 R", p ? " " : "", 4 + 2 * p);
        puts_(&pdf, tmp);
    }
    snprintf(tmp, sizeof tmp, "] /Count %d >>\nendobj\n", pages);
    puts_(&pdf, tmp);
    offsets[3] = pdf.n;
    puts_(&pdf, "3 0 obj\n<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>\nendobj\n");
    for (int p = 0; p < pages; p++)
    {
        int page = 4 + 2 * p, content = page + 1;
        offsets[page] = pdf.n;
        snprintf(tmp, sizeof tmp, "%d 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 %.0f %.0f] /Resources << /Font << /F1 3 0 R >> >> /Contents %d 0 R >>\nendobj\n",
                 page, width, height, content);
        puts_(&pdf, tmp);
        offsets[content] = pdf.n;
        snprintf(tmp, sizeof tmp, "%d 0 obj\n<< /Length %zu >>\nstream\n", content, contents[p].n);
        puts_(&pdf, tmp);
        put(&pdf, contents[p].p, contents[p].n);
        puts_(&pdf, "endstream\nendobj\n");
        free(contents[p].p);
    }
    free(contents);
    size_t xref = pdf.n;
    snprintf(tmp, sizeof tmp, "xref\n0 %d\n0000000000 65535 f \n", objects + 1);
    puts_(&pdf, tmp);
    for (int o = 1; o <= objects; o++)
    {
        snprintf(tmp, sizeof tmp, "%010zu 00000 n \n", offsets[o]);
        puts_(&pdf, tmp);
    }
    snprintf(tmp, sizeof tmp, "trailer\n<< /Size %d /Root 1 0 R >>\nstartxref\n%zu\n%%%%EOF\n", objects + 1, xref);
    puts_(&pdf, tmp);
    free(offsets);

    FILE *f = fopen(path, "wb");
    int ok = f && fwrite(pdf.p, 1, pdf.n, f) == pdf.n;
    if (f && fclose(f) != 0)
        ok = 0;
    free(pdf.p);
    return ok;
}

unsigned int VeryPDFPCLConverter(const char *cmdline)
{
    Args a;
    if (!parse_args(cmdline, &a))
    {
        free_args(&a);
        return ERR_CMDLINE;
    }
    int rc = check_files(&a);
    if (rc != OK)
    {
        free_args(&a);
        return (unsigned int)rc;
    }

    FILE *f = fopen(a.input, "rb");
    Buf data = { 0 };
    if (!f)
    {
        free_args(&a);
        return ERR_INPUT;
    }
    char chunk[65536];
    size_t r;
    while ((r = fread(chunk, 1, sizeof chunk, f)) > 0)
        put(&data, chunk, r);
    fclose(f);

    Job job = { 0 };
    read_pcl((const unsigned char *)(data.p ? data.p : ""), data.n, &job);
    rc = write_pdf(a.output, &job.text) ? OK : ERR_OUTPUT;
    free(job.text.p);
    free(data.p);
    free_args(&a);
    return (unsigned int)rc;
}
