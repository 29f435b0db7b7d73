int VeryPDF_PSToPDF(const char *c){(void)c;return 1;}
